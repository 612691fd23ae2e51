namespace OctpassSignoutWorkStation.Codes
{
    // おくとパスに使用する定義
    
    // 不在時ロック
    public enum RemoveToLocks
    {
        Normal   = 0,    // 通常時動作
        /// <summary>
        /// These values must match the integers stored in the RemoveToLock registry value.
        /// </summary>
        Lock     = 1     // 自動ロック
    }

    // 安全確認レベル
    public enum SafetyLogons
    {
        Normal   = 0,    // 通常時動作
        Safety   = 1     // 安全確認必須
    }
}
