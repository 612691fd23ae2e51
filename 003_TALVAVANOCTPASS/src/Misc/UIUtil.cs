namespace TALVAVAN.OCTPASS.Misc
{
    public static class UIUtil
    {
        /// <summary>
        /// The cbx_Domain entry that means the domain name is typed in textBox_domain. The caller
        /// adds it after the PC name.
        /// </summary>
        public const string DOMAIN_NAME_INPUT = "ドメイン名を入力";

        public static bool IsDomainNameInput(string text)
        {
            return text == DOMAIN_NAME_INPUT;
        }
    }
}
