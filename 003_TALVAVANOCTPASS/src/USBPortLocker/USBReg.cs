/*
 * Reads and rewrites the USBSTOR service key under HKLM. It can switch storage on or off through
 * Start, report whether the real key or only the renamed USBSTOR_Fake key exists, and move the
 * renamed key's values back. SetStart changes nothing while only USBSTOR_Fake exists, so
 * RegChangingRealFake has to run first in that case.
 */
using Microsoft.Win32;


namespace USBPortLocker
{
	/// <summary>
	/// USBストレージ(USBSTOR サービス)のレジストリ操作です。
	/// </summary>
	public static class USBReg
	{
		private const string SERVICES_REG_PATH = "SYSTEM\\CurrentControlSet\\Services";
		private const string USBSTOR_KEY = "USBSTOR";
		//旧USBロックが名前を変えたキー
		private const string USBSTOR_FAKE_KEY = "USBSTOR_Fake";
		private const string START_VALUE = "Start";
		//3:使用可能 4:使用不可
		private const int START_AVILABLE = 3;
		private const int START_NOT_AVILABLE = 4;

		/// <summary>
		/// USBストレージを使用不可にする
		/// </summary>
		public static void USBSTOR_Start_SetNotAvilable()
		{
			SetStart(START_NOT_AVILABLE);
		}

		/// <summary>
		/// USBストレージを使用可能にする
		/// </summary>
		public static void USBSTOR_Start_SetAvilable()
		{
			SetStart(START_AVILABLE);
		}

		/// <summary>
		/// USBSTOR キーの状態を返す。
		/// </summary>
		/// <returns>1:USBSTOR あり 0:USBSTOR_Fake のみ -1:どちらもない</returns>
		public static int IsRealUSBSTOR()
		{
			// This opens read-only; if Services itself is missing, the result is -1.
			RegistryKey rkServices = Registry.LocalMachine.OpenSubKey(SERVICES_REG_PATH);
			if (null == rkServices)
			{
				return -1;
			}

			int ret = -1;
			RegistryKey rkReal = rkServices.OpenSubKey(USBSTOR_KEY);
			RegistryKey rkFake = rkServices.OpenSubKey(USBSTOR_FAKE_KEY);
			// The real key wins even when USBSTOR_Fake also exists.
			if (null != rkReal)
			{
				ret = 1;
			}
			else if ((null != rkFake) && (0 < rkFake.ValueCount))
			{
				// A USBSTOR_Fake key with no values counts as absent, so the result stays -1.
				ret = 0;
			}
			// Both subkeys are closed on every path, and the parent is closed last.
			if (null != rkReal) rkReal.Close();
			if (null != rkFake) rkFake.Close();
			rkServices.Close();
			return ret;
		}

		/// <summary>
		/// USBSTOR_Fake を USBSTOR に戻す(値をコピーしてから USBSTOR_Fake を削除)
		/// </summary>
		public static void RegChangingRealFake()
		{
			// Write access is needed here because the real key is created and USBSTOR_Fake is
			// deleted below.
			RegistryKey rkServices = Registry.LocalMachine.OpenSubKey(SERVICES_REG_PATH, true);
			if (null == rkServices)
			{
				return;
			}

			RegistryKey rkFake = rkServices.OpenSubKey(USBSTOR_FAKE_KEY);
			if (null != rkFake)
			{
				// CreateSubKey opens USBSTOR if it already exists, so values with the same name
				// are overwritten.
				RegistryKey rkReal = rkServices.CreateSubKey(USBSTOR_KEY);
				foreach (string name in rkFake.GetValueNames())
				{
					// DoNotExpandEnvironmentNames together with the original kind keeps values
					// such as ExpandString exactly as stored. Only the values at the top level of
					// USBSTOR_Fake are copied.
					rkReal.SetValue(name, rkFake.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames), rkFake.GetValueKind(name));
				}
				rkReal.Close();
				rkFake.Close();
				// This runs after both handles are closed, and it removes USBSTOR_Fake together
				// with any subkeys under it.
				rkServices.DeleteSubKeyTree(USBSTOR_FAKE_KEY);
			}
			rkServices.Close();
		}

		private static void SetStart(int start)
		{
			// This opens only the real USBSTOR key; if that key is missing, the method returns
			// without writing anything.
			RegistryKey rkKey = Registry.LocalMachine.OpenSubKey(SERVICES_REG_PATH + "\\" + USBSTOR_KEY, true);
			if (null == rkKey)
			{
				return;
			}

			// Start is written as a DWord, so the 3 or 4 from the constants is stored as a number
			// rather than as text.
			rkKey.SetValue(START_VALUE, start, RegistryValueKind.DWord);
			rkKey.Close();
		}
	}
}
