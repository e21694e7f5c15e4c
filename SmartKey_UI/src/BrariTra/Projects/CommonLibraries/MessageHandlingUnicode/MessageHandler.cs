using System;
using BrariTra.Projects.CommonLibraries.Files.XMLConfigFile;

namespace BrariTra.Projects.CommonLibraries.MessageHandlingUnicode
{
    /// <summary>
    /// Looks up message texts by key in the messages file (the language file), read through
    /// XMLConfigFile. The texts are entries of the InfoMessages section:
    ///
    ///   &lt;Configuration-File-Root Version="1.0"&gt;
    ///     &lt;InfoMessages&gt;
    ///       &lt;entry key="NoFileHasBeenSelected" value="No file has been selected." /&gt;
    ///     &lt;/InfoMessages&gt;
    ///   &lt;/Configuration-File-Root&gt;
    ///
    /// The file is read once, by the constructor; a missing file gives no texts.
    /// </summary>
    public class MessageHandler
    {
        public static readonly string MessagesSection = "InfoMessages";

        private XMLConfigFile messages;

        public MessageHandler(string messagesFile)
        {
            this.messages = new XMLConfigFile(messagesFile, false);
            this.MessageDescription = String.Empty;
        }

        /// <summary>
        /// The text of the last raised key; empty when the key is missing.
        /// </summary>
        public string MessageDescription { get; private set; }

        public void RaiseMessage(string key)
        {
            string text;
            this.messages.ReadEntry(MessagesSection, key, out text);
            this.MessageDescription = text;
        }
    }
}
