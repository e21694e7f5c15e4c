using System;
using SHDocVw;
using mshtml;
using System.Reflection;

namespace BrariTra.Projects.CommonLibraries.IE_Interface
{
    public class IEInterface
    {
        public IEInterface() { }

        /// <summary>
        /// Any failure to start or navigate the browser is swallowed, and the caller gets no
        /// signal.
        /// </summary>
        public void DisplayHTML(string html)
        {
            try
            {
                InternetExplorer ie = new InternetExplorer();
                IWebBrowser2 iWeb = ie;
                iWeb.Visible = true;

                // declare empty object to pass as default parameter
                object refPara = Missing.Value;

                // navigate to html or whatever
                iWeb.Navigate(html, ref refPara, ref refPara, ref refPara, ref refPara);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exceptions here reach the caller. Navigating to about:blank first gives a document that
        /// the string can be written into.
        /// </summary>
        public void DisplayXML(string xml_string)
        {
            InternetExplorer ie = new InternetExplorer();
            IWebBrowser2 iWeb = ie;
            iWeb.Visible = true;

            // declare empty object to pass as default parameter
            object refPara = Missing.Value;

            // navigate to html or whatever
            iWeb.Navigate("about:blank", ref refPara, ref refPara, ref refPara, ref refPara);
            // get document
            IHTMLDocument2 myDoc = iWeb.Document as IHTMLDocument2;

            // write string and close
            myDoc.writeln(xml_string);
            myDoc.close();
        }
    }
}
