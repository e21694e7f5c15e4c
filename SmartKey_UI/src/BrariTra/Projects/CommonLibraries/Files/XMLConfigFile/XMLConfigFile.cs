//***********************************************
// Description: 
// This class provides methods to control the contents
// and organization of the xml configuration files
//
// 

using System;
using System.Xml;
using System.IO;

namespace BrariTra.Projects.CommonLibraries.Files.XMLConfigFile
{
	/// <summary>
	/// Changes stay in memory and are saved only by Close.
	/// </summary>
	public class XMLConfigFile
	{
		private XmlDocument m_xmldoc;
		private String m_FileName;

		#region Constructors / destructors

		/// <summary> Primary constructor. </summary>
		/// <param name="FileName"> file name of the configuration file </param>
		/// <param name="ForceOverwriting"> flag to indicate if the previous stored values should be over written </param>
		public XMLConfigFile(string FileName, bool ForceOverwriting)
		{
			m_FileName = FileName;

			// Create a new instance of theXmlDocument object
			m_xmldoc = new XmlDocument();

			// Creates or replaces an existing file of the same name
			if(!File.Exists(FileName) || ForceOverwriting)
			{
				// Create the xml declaration
				XmlDeclaration xmldecl;
				xmldecl = m_xmldoc.CreateXmlDeclaration("1.0","utf-16",null);

				// Add the new node to the document.
				m_xmldoc.AppendChild(xmldecl);

				// Create a new node
				XmlElement elemRoot = m_xmldoc.CreateElement("Configuration-File-Root");
				elemRoot.SetAttribute("Version", "1.0");

				// Add the new node to the document.
				m_xmldoc.AppendChild(elemRoot);
			}
			else
			{
				// Load the existing file
				m_xmldoc.Load(FileName);
			}
		}
		#endregion

		/// <summary>
		/// Method to write configuration entry into a file
		/// </summary>
		/// <param name="SectionName"> Configuration File Section in which the relevant information should be stored </param>
		/// <param name="KeyName"> Handle to the data to be stored </param>
		public bool WriteEntry(String SectionName, String KeyName, String KeyValue)
		{
			try
			{
				// SectionName is evaluated as an XPath relative to the root, so it must also be a
				// valid element name.
				XmlNode node = m_xmldoc.DocumentElement.SelectSingleNode(SectionName);

				if(node == null)
				{
					node = m_xmldoc.CreateElement(SectionName);
					m_xmldoc.DocumentElement.AppendChild(node);
				}

				XmlElement element = FindEntry(node, KeyName);

				if(element == null)
				{
					element = m_xmldoc.CreateElement("entry");
					element.SetAttribute("key", KeyName);
				}

				//Add the value for the node
				element.SetAttribute("value", KeyValue);

				//Add above node to the parent node
				node.AppendChild(element);

			}
			catch
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Method to read the configuration information from a file
		/// </summary>
		/// <param name="SectionName"> Configuration file section containg the relevant information </param>
		/// <param name="KeyName"> Handle to the data to be read </param>
		public bool ReadEntry(String SectionName, String KeyName, out String KeyValue)
		{
			KeyValue = String.Empty;

			try
			{
				XmlNode node = m_xmldoc.DocumentElement.SelectSingleNode(SectionName);

				if(node == null)
				{
					return true;
				}

				XmlElement element = FindEntry(node, KeyName);

				if(element == null)
				{
					return true;
				}

				KeyValue = element.Attributes["value"].Value;
			}
			catch
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Method to read the configuration information from a file
		/// </summary>
		/// <param name="SectionName"> Configuration file section containg the relevant information </param>
		/// <param name="KeyName"> Handle to the data to be read </param>
		public bool ReadEntry(String SectionName, String KeyName, out int KeyValue)
		{
			// Declare the output variable
			bool bSuccess;
			string strKeyValue;

			// Set the flag
			bSuccess = ReadEntry(SectionName, KeyName, out strKeyValue);

			// Convert the string value to the integer value; a non-numeric or empty stored value
			// reports an error with 0.
			if(bSuccess == false)
			{
				bSuccess = !Int32.TryParse(strKeyValue, out KeyValue);
			}
			else
			{
				KeyValue = 0;
			}

			return bSuccess;
		}

		/// <summary>
		/// Method to close the configuration file
		/// </summary>
		public void Close()
		{
			// Save the contents of the class to the specified file
			m_xmldoc.Save(m_FileName);
		}

		/// <summary>
		/// A null key matches an entry with an empty or missing key attribute; the first match
		/// wins.
		/// </summary>
		private static XmlElement FindEntry(XmlNode node, String KeyName)
		{
			foreach (XmlNode child in node.SelectNodes("entry"))
			{
				XmlElement entry = child as XmlElement;

				if (entry != null && entry.GetAttribute("key") == (KeyName ?? String.Empty))
				{
					return entry;
				}
			}

			return null;
		}
	}
}
