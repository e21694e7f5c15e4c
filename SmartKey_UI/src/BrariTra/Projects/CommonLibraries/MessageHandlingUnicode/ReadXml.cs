using System;
using BrariTra.Projects.CommonLibraries.Files.XMLConfigFile;

namespace BrariTra.Projects.CommonLibraries.MessageHandlingUnicode
{
    /// <summary>
    /// Reads UI texts from the language file through XMLConfigFile. The text of id under
    /// section/node is the entry id of the element node inside the element section:
    ///
    ///   &lt;Configuration-File-Root Version="1.0"&gt;
    ///     &lt;AutoRun&gt;
    ///       &lt;Label&gt;
    ///         &lt;entry key="Mode" value="Mode" /&gt;
    ///       &lt;/Label&gt;
    ///     &lt;/AutoRun&gt;
    ///   &lt;/Configuration-File-Root&gt;
    ///
    /// The same file holds MessageHandler's InfoMessages section.
    /// </summary>
    public class ReadXml
    {
        /// <summary>
        /// Returns an empty string when the file, the section, the node or the id is missing. The
        /// error file is not read: a missing text raises no error.
        /// </summary>
        public static string readDescription(string errorFile, string languageFile, string section, string node, string id)
        {
            string text;
            new XMLConfigFile(languageFile, false).ReadEntry(section + "/" + node, id, out text);
            return text;
        }
    }
}
