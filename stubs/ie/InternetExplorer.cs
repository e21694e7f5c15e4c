// A stand-in for Internet Explorer's COM interop (SHDocVw and mshtml), which cannot run here.
// It has only the members IEInterface calls, and prints to the console the address navigated to
// and each line written into the document.
using System;

namespace SHDocVw
{
    public interface IWebBrowser2
    {
        bool Visible { get; set; }

        object Document { get; }

        void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
    }

    public class InternetExplorer : IWebBrowser2
    {
        public bool Visible { get; set; }

        /// <summary>
        /// Null until the first Navigate, then a fresh document per navigation.
        /// </summary>
        public object Document { get; private set; }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            Console.WriteLine("Navigate: " + URL);
            this.Document = new mshtml.HTMLDocument();
        }
    }
}

namespace mshtml
{
    public interface IHTMLDocument2
    {
        void writeln(params object[] psarray);

        void close();
    }

    public class HTMLDocument : IHTMLDocument2
    {
        public void writeln(params object[] psarray)
        {
            Console.WriteLine(string.Concat(psarray));
        }

        public void close()
        {
        }
    }
}
