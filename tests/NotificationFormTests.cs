/*
 * Exercises ProgressBarDialog and NotificationCollection without the controllers. It covers how
 * updates merge into earlier messages by token, a dialog that closes itself after success, one
 * that stays open and grows after an error, and a forced close. Where Close waits for the user, a
 * second thread waits for NotificationUI.IsCompleted, then closes the form through Invoke on its
 * UI thread. The test thread joins that thread afterwards.
 */
using System.Threading;
using NotificationForm;
using Xunit;

public class NotificationFormTests
{
	[Fact]
	public void SuccessfulRunKeepsMergedMessagesAndClosesByItself()
	{
		var dialog = new ProgressBarDialog(ActionMode.Convert);
		dialog.Open("Converting");
		dialog.Message("a", "converting a.dwl", NotificationType.Info, null, "", 10);
		// Same token "a" as the message above, so the entry is expected to take the new text and
		// description instead of adding a second one.
		dialog.Update("a", "a.dwl converted", NotificationType.Info, 0, "done", 100);
		// The same notification queued again through Update replaces its entry instead of throwing.
		var same = Notification.CreateInfoItemWithToken("c", "checking c.dwl");
		dialog.Message(same);
		same.Message = "c.dwl checked";
		dialog.Update(same, 100);
		// After a successful run, Close returns with the form already hidden.
		dialog.Close();

		Assert.True(dialog.IsSuccess);
		Assert.True(dialog.IsClosed);
		Assert.False(dialog.UI.Visible);
		var converted = Assert.Single(dialog.Messages.FindAll(o => o.Token == "a"));
		Assert.Equal("a.dwl converted", converted.Message);
		Assert.Equal("done", converted.Description);
		Assert.Equal("c.dwl checked", Assert.Single(dialog.Messages.FindAll(o => o.Token == "c")).Message);
	}

	[Fact]
	public void FailedRunStaysOpenWithDetailsUntilClosed()
	{
		var dialog = new ProgressBarDialog(ActionMode.Validate);
		dialog.Open();
		// The height before the error, compared below to show that the form grows to show the
		// error details.
		var before = dialog.UI.Height;
		dialog.Message("b", "validating b.dwl", NotificationType.Info, null, "", 50);
		dialog.Update("b", "b.dwl is not valid", NotificationType.Error, 7, "bad header", 100);
		int grown = 0;
		bool visible = false;
		var closer = new Thread(() =>
		{
			// Waits until the run is marked complete, which happens inside dialog.Close below on
			// the test thread.
			NotificationForm.Task.Wait(() => ((NotificationUI)dialog.UI).IsCompleted, 50);
			dialog.UI.Invoke((System.Action)(() =>
			{
				grown = dialog.UI.Height;
				visible = dialog.UI.Visible;
				dialog.UI.Close();
			}));
		});
		closer.Start();
		// Blocks until the closer thread closes the failed dialog's form.
		dialog.Close();
		closer.Join();

		Assert.False(dialog.IsSuccess);
		Assert.True(visible);
		Assert.True(grown > before);
		Assert.Contains(dialog.Messages, o => o.ErrorCode == 7 && o.Type == NotificationType.Error);
	}

	[Fact]
	public void ForcedCloseTerminatesOnceTheUserClosesTheForm()
	{
		var dialog = new ProgressBarDialog(ActionMode.Verify);
		dialog.Open();
		dialog.Info("verifying");
		var closer = new Thread(() =>
		{
			NotificationForm.Task.Wait(() => ((NotificationUI)dialog.UI).IsCompleted, 50);
			dialog.UI.Invoke((System.Action)(() => dialog.UI.Close()));
		});
		closer.Start();
		// Close(true) forces termination; afterwards Messages is expected to be null and the run
		// not successful.
		dialog.Close(true);
		closer.Join();

		Assert.True(dialog.IsTerminate);
		Assert.True(dialog.IsClosed);
		Assert.False(dialog.IsSuccess);
		Assert.Null(dialog.Messages);
	}

	[Fact]
	public void CollectionUpdateMergesByTokenAndKeepsParameters()
	{
		var collection = new NotificationCollection();
		var stored = Notification.CreateInfoItemWithToken("t", "start");
		stored.Set(Notification.File, "x.dwl");
		collection.Put(stored);
		Assert.False(collection.HasErrors);

		var result = Notification.CreateErrorItemWithToken("t", "failed", 3, "why");
		result.Set(Notification.File, "other");
		// Token "t" is already stored, so Update merges into the stored instance: message, type,
		// error code and description come from result, while the File parameter keeps the stored
		// value.
		var merged = collection.Update(result);
		// An unknown token is appended, after the existing entries.
		var added = collection.Update(Notification.CreateInfoItemWithToken("u", "new"));

		Assert.Same(stored, merged);
		Assert.Equal("x.dwl", merged.Get<string>(Notification.File, null));
		Assert.Equal("failed", merged.Message);
		Assert.Equal(NotificationType.Error, merged.Type);
		Assert.Equal(3, merged.ErrorCode);
		Assert.Equal("why", merged.Description);
		Assert.Equal(new[] { stored, added }, collection);
		// The merged Error type is what turns HasErrors on.
		Assert.True(collection.HasErrors);
	}
}
