/*
 * Holds one diagnostic entry: its type, its code and the arguments that fill the code's translated
 * message template. The arguments are normalised to strings once, in the constructor, and
 * GetDescription formats them into the message later.
 */
using System;
using System.Globalization;

namespace LilliputManager.Diagnostic
{
    // Summary:
    //     Represent a waring or an error occurred during Lilliput callback.
    public class DiagnosticItem
    {
        private string[] _arguments;

        public DiganosticType Type { get; private set; }

        public DiagnosticCode Code { get; private set; }

        public DiagnosticItem(DiganosticType type, DiagnosticCode code, params object[] args)
        {
            Type = type;
            Code = code;
            SetArguments(args);
        }

        /// <summary>
        /// A null argument list becomes one empty string, and a single string array is used
        /// directly as the list. Any other values become strings through ToString, with null
        /// entries turned into empty strings.
        /// </summary>
        private void SetArguments(object[] args)
        {
            if (args == null)
            {
                this._arguments = new string[1]
                                      {
                                          string.Empty
                                      };
            }
            else
            {
                if (args.Length == 1 && args[0] is string[])
                {
                    this._arguments = (string[])args[0];
                }
                else
                {
                    this._arguments = Array.ConvertAll<object, string>(args, delegate(object item)
                                                                                       {
                                                                                           if (item != null)
                                                                                               return item.ToString();
                                                                                           return string.Empty;
                                                                                       }
                        );
                }
            }
        }

        /// <summary>
        /// If the code has a translated template, the arguments fill it using the invariant
        /// culture. If it has none, the code number is shown with a fixed text, for example "5:
        /// Internal error. No description available!".
        /// </summary>
        public string GetDescription()
        {
            string message;
            string description = null;
            if (DiagnosticCodeTranslateMessageManager.TryGetMessage(Code, out message))
                description = string.Format(CultureInfo.InvariantCulture, message, _arguments);
            else
                description = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", (int)Code, "Internal error. No description available!");
            return description;
        }

    }
}
