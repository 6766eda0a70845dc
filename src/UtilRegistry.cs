/*
 * Callers pass a variable whose current value serves as the default on reads, and writes create a
 * missing key before storing a DWORD.
 */
using Microsoft.Win32;

namespace CReg
{
	/// <summary>
	/// Reads and writes int values under HKEY_LOCAL_MACHINE.
	/// </summary>
	public class UtilRegistry
	{
		public static void GetValue(string key, string name, ref int value)
		{
			using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
			{
				if (regKey != null)
				{
					// A missing key or name leaves value untouched, and a stored non-int value
					// makes the cast throw.
					value = (int)regKey.GetValue(name, value);
				}
			}
		}

		public static void SetValue(string key, string name, int value)
		{
			using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
			{
				regKey.SetValue(name, value, RegistryValueKind.DWord);
			}
		}

		public static void RegSave()
		{
			Registry.LocalMachine.Flush();
		}
	}
}
