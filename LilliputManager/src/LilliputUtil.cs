/*
 * Shared helpers for Lilliput runs: the timeout from configuration, extension and token string
 * handling, the BIOS file check through the native wrapper, PCO type mapping and short display
 * names. Short names rely on static per-action counters and a token cache. Reset creates these and
 * GetShortName reads them, so Reset must run before the first GetShortName call, and again to
 * start numbering over.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace LilliputManager
{
    public static class LilliputUtil
    {
        private static double? _timeout = null;
        private static Dictionary<string, string> shortNameMap;
        private static Dictionary<string, ShortNameBuilder> builders;

        static LilliputUtil()
        {
            // An empty or missing Lilliput_Timeout falls back to LMConstants.LILLIPUT_TIMEOUT; a
            // value that does not parse with the current culture leaves Timeout null.
            string timeoutString = ConfigurationManager.AppSettings["Lilliput_Timeout"];
            if (!String.IsNullOrEmpty(timeoutString))
            {
                double temp;
                if (double.TryParse(timeoutString, out temp))
                {
                    _timeout = temp;
                }
            }
            else
            {
                _timeout = LMConstants.LILLIPUT_TIMEOUT;
            }
        }
        public static double? Timeout
        {
            get { return _timeout; }
        }

        public static string GetExtensionUpper(string file)
        {
            return Path.GetExtension(file).Replace(".", "").ToUpper();
        }

        /// <summary>
        /// Returns the part after the first '|': "Convert|a.blb" gives "a.blb"; a token without '|'
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string DetachAction(string token)
        {
            return token.Split('|')[1];
        }

        /// <summary>
        /// Produces the action-first form read by DetachAction and GetShortName: Convert and
        /// "a.blb" give "Convert|a.blb".
        /// </summary>
        public static string AttachAction(string token, NotificationForm.ActionMode indicator)
        {
            return string.Format("{0}|{1}", indicator, token);
        }

        public static bool IsBiosFile(string file)
        {
            // A file counts as BIOS if the native check returns 0 for the BIOS file type with the
            // Generic or with the LittleEndian core type.
            return SmartkeyDllWrapper.Verifyfile(file, (ushort)FileType.BIOSType, 0, (byte)CoreType.Generic) == 0
                || SmartkeyDllWrapper.Verifyfile(file, (ushort)FileType.BIOSType, 0, (byte)CoreType.LittleEndian) == 0;
        }
        /// <summary>
        /// Matching ignores case: "pco5_plus" gives 12 and "PCO_OEM_PLUS" gives 13; any other text
        /// gives 100.
        /// </summary>
        public static ushort GetPCOTypeValue(string strPCOType)
        {
            var pco_type = LMConstants.KIT_pco_type_multi_blb; //Default value
            switch (strPCOType.ToUpperInvariant())
            {
                case "PCO5_PLUS":
                    pco_type = LMConstants.KIT_pco_type_PCO5plus;
                    break;
                case "PCO_OEM_PLUS":
                    pco_type = LMConstants.KIT_pco_type_uPC2;
                    break;
                default:
                    pco_type = LMConstants.KIT_pco_type_multi_blb;
                    break;
            }
            return pco_type;
        }

        #region Short name

        /// <summary>
        /// Creates one counter per action name and an empty token cache, discarding every earlier
        /// short name.
        /// </summary>
        public static void Reset() { builders = new Dictionary<string, ShortNameBuilder> { { NotificationForm.ActionMode.Convert.ToString(), new ShortNameBuilder() }, { NotificationForm.ActionMode.Validate.ToString(), new ShortNameBuilder() }, { NotificationForm.ActionMode.Verify.ToString(), new ShortNameBuilder() } }; shortNameMap = new Dictionary<string, string>(); }

        /// <summary>
        /// Results are cached per whole token, so the same token returns the same name without
        /// advancing the counter. The action part must be Convert, Validate or Verify, or the
        /// builder lookup throws.
        /// </summary>
        public static string GetShortName(string token)
        {
            if (shortNameMap.ContainsKey(token))
            {
                return shortNameMap[token];
            }
            else
            {
                var split = token.Split('|');
                var action = split[0];
                var file = split[1];

                var shortName = builders[action].Generate(file);
                shortNameMap.Add(token, shortName);

                return shortName;
            }
        }

        private class ShortNameBuilder
        {
            private Dictionary<string, int> tokens;

            public ShortNameBuilder() { tokens = new Dictionary<string, int>(); }

            /// <summary>
            /// Numbers files per upper-case extension without the dot: the first .blb gives "BLB",
            /// the second "BLB1", the third "BLB2".
            /// </summary>
            public string Generate(string file)
            {
                var extension = GetExtensionUpper(file);

                int i = -1;
                if (tokens.ContainsKey(extension))
                {
                    i = tokens[extension];
                }
                else
                {
                    i = 0;
                    tokens.Add(extension, i);
                }

                tokens[extension] = i + 1;

                if (i == 0)
                {
                    return string.Format("{0}", extension);
                }
                else
                {
                    return string.Format("{0}{1}", extension, i);
                }
            }
        }

        #endregion Short name
    }
}
