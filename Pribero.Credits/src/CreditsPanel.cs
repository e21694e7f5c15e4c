/*
 * Builds a credits view: text read from an embedded resource, shown read-only with a vertical
 * scroll bar, and a docked OK button that calls OnOKClick when one is set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Pribero.Credits
{
	/// <summary>
	/// Content of the credits dialog: the credits text kept as this part's resource and an OK button.
	/// </summary>
	class CreditsPanel : UserControl
	{
		private TextBox creditsText;
		private Button okButton;

		public Action OnOKClick { get; set; }

		public CreditsPanel()
		{
			okButton = new Button { Dock = DockStyle.Bottom, Height = 30, Text = "OK" };
			okButton.Click += (o, e) =>
			{
				if (OnOKClick != null)
				{
					OnOKClick();
				}
			};
			creditsText = new TextBox
			{
				Dock = DockStyle.Fill,
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Vertical,
				Text = ReadCredits()
			};
			Controls.Add(creditsText);
			Controls.Add(okButton);
		}

		public void SetOKButtonText(string text)
		{
			okButton.Text = text;
		}

		private static string ReadCredits()
		{
			using (Stream stream = typeof(CreditsPanel).Assembly.GetManifestResourceStream("Pribero.Credits.Credits.txt"))
			using (StreamReader reader = new StreamReader(stream))
			{
				// \r\n is first turned into \n so the second replace cannot leave \r\r\n; "a\r\nb"
				// and "a\nb" both become "a" + Environment.NewLine + "b", which a multiline
				// TextBox needs to break lines.
				return reader.ReadToEnd().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
			}
		}
	}
}
