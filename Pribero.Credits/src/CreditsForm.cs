/*
 * Shows a modal credits dialog whose title and OK button text come from a static translation
 * table, falling back to English defaults. The window is created by reflection, preferring a type
 * named OTForms.OTForm from any loaded assembly over a plain Form. The panel's OK callback sets
 * the form's DialogResult, which ends ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Pribero.Credits
{
	delegate void Action();

	public class CreditsForm
	{
		private static Dictionary<string, string> translations = new Dictionary<string, string>();

		public static void AddTranslation(string key, string value)
		{
			// Only the first value added for a key is kept, and later additions for the same key
			// are ignored.
			if (!translations.ContainsKey(key))
			{
				translations.Add(key, value);
			}
		}

		private static string GetTranslation(string key, string defaultValue)
		{
			if (!translations.ContainsKey(key))
			{
				return defaultValue;
			}
			return translations[key];
		}

		private CreditsForm()
		{

		}

		public static DialogResult Show(Size size)
		{
			Form form = CreateFormInstance();
			form.SuspendLayout();
			form.Text = GetTranslation("Title", "Credits");
			form.Size = size;
			form.FormBorderStyle = FormBorderStyle.FixedSingle;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.Name = "CreditsForm";
			form.ShowIcon = false;
			form.StartPosition = FormStartPosition.CenterParent;

			CreditsPanel panel = new CreditsPanel
			{
				Location = new Point(0, 0),
				Dock = DockStyle.Fill,
				OnOKClick = new Action(() => form.DialogResult = DialogResult.OK)
			};
			panel.SetOKButtonText(GetTranslation("OKButton", "OK"));
			form.Controls.Add(panel);
			// Layout is applied once here, after all properties and the panel are set.
			form.ResumeLayout(false);
			form.PerformLayout();

			// A modal form is not disposed when it closes, so it is disposed here.
			using (form)
			{
				return form.ShowDialog();
			}
		}

		public static DialogResult Show()
		{
			return Show(new Size(700, 470));
		}

		static Form CreateFormInstance()
		{
			Type formType = null;
			// The inner break only leaves the current assembly's loop, so a match in a later
			// assembly replaces an earlier one.
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in asm.GetTypes())
				{
					if (t.FullName == "OTForms.OTForm")
					{
						formType = t;
						break;
					}
				}
			}
			if (formType != null)
			{
				return (Form)Activator.CreateInstance(formType);
			}
			return new Form();
		}
	}
}
