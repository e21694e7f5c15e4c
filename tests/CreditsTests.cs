/*
 * Checks that CreditsForm.Show opens the credits window as a modal dialog titled with the first
 * translation given for "Title", and returns OK once its only button is clicked. A WinForms timer
 * on the test thread does the clicking, because Show blocks in the modal loop, which still pumps
 * this thread's timer messages.
 */
using System.Linq;
using System.Windows.Forms;
using Pribero.Credits;
using Xunit;

public class CreditsTests
{
	[Fact]
	public void ShowOpensModalDialogWithFirstTitleAndOkClosesIt()
	{
		CreditsForm.AddTranslation("Title", "About the program");
		// A second translation for the same key is expected to leave the first one in place.
		CreditsForm.AddTranslation("Title", "ignored");
		string title = null;
		bool modal = false;
		var timer = new Timer { Interval = 200 };
		timer.Tick += (o, e) =>
		{
			var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "CreditsForm");
			if (form == null)
			{
				return;
			}
			timer.Stop();
			title = form.Text;
			modal = form.Modal;
			var ok = FindButtons(form).Single();
			ok.PerformClick();
		};
		timer.Start();
		var result = CreditsForm.Show();
		timer.Dispose();
		Assert.Equal(DialogResult.OK, result);
		Assert.Equal("About the program", title);
		Assert.True(modal);
	}

	private static System.Collections.Generic.IEnumerable<Button> FindButtons(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			if (c is Button b)
			{
				yield return b;
			}
			foreach (var inner in FindButtons(c))
			{
				yield return inner;
			}
		}
	}
}
