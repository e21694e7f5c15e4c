using System;
using Microsoft.Win32;

namespace RegistryClass
{
    /// <summary>
    /// Reads registry values. strRegError is null after a successful read and holds the reason
    /// otherwise.
    /// </summary>
    public class clsRegistry
    {
        public string strRegError;

        public clsRegistry()
        {
        }

        /// <summary>
        /// Returns the string value valueName of hive\key, or null when the key or value is missing
        /// or is not a string.
        /// </summary>
        public string GetStringValue(RegistryKey hive, string key, string valueName)
        {
            strRegError = null;

            try
            {
                using (RegistryKey subKey = hive.OpenSubKey(key))
                {
                    string value = subKey == null ? null : subKey.GetValue(valueName) as string;

                    if (value == null)
                    {
                        strRegError = string.Format("Cannot read {0}\\{1}\\{2}", hive.Name, key, valueName);
                    }

                    return value;
                }
            }
            catch (Exception ex)
            {
                strRegError = ex.Message;
                return null;
            }
        }
    }
}
