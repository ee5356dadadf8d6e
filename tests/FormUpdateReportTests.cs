/*
 * Fills an updater with one item per report case and checks how the report form shows each item:
 * size, status text, comment and icon. It also checks the form's title and its Retry button.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LaunchGalrario.Updateing;
using Xunit;

namespace LaunchGalrario.Tests {
  public class FormUpdateReportTests {
    /// <summary>
    /// Builds an item directly, with no file check or download, so each status and error can be set
    /// at will.
    /// </summary>
    private static UpdateItem Item(string name, long? length, UpdateCheckStatus checkStatus, UpdateError updateError, Exception error) {
      UpdateItem item = new UpdateItem();
      item.FileNameRelative = name;
      item.LengthExpected = length;
      item.CheckStatus = checkStatus;
      item.UpdateError = updateError;
      item.Error = error;
      return item;
    }

    [Fact]
    public void ListsEachItemWithSizeStatusIconAndComment() {
      Updater updater = new Updater();
      updater.Name = "Reported";
      updater.Items.Add(Item("created", 1025, UpdateCheckStatus.NotExisiting, UpdateError.None, null));
      updater.Items.Add(Item("updated", 2048, UpdateCheckStatus.LengthMismatch, UpdateError.None, null));
      updater.Items.Add(Item("failed", 0, UpdateCheckStatus.HashMismatch, UpdateError.CannotUpdateFile, null));
      updater.Items.Add(Item("notfound", 1, UpdateCheckStatus.NotExisiting, UpdateError.UrlNotFound, null));
      updater.Items.Add(Item("ok", null, UpdateCheckStatus.Ok, UpdateError.None, null));
      updater.Items.Add(Item("error", 1, UpdateCheckStatus.Ok, UpdateError.None, new Exception("disk full")));

      using (FormUpdateReport form = new FormUpdateReport()) {
        form.Updater = updater;
        form.Show();
        ListView listView = (ListView)form.Controls["c_ListView"];
        // Each row is joined as name|size|status|comment|icon index, leaving out columns 3 and 4.
        // A byte length shows rounded up to whole KB, so 1025 gives 2 KB, and no length gives a
        // question mark.
        var rows = listView.Items.Cast<ListViewItem>().Select(row => String.Join("|", row.SubItems.Cast<ListViewItem.ListViewSubItem>()
          .Select(subItem => subItem.Text).Where((text, index) => index != 3 && index != 4)) + "|" + row.ImageIndex);

        Assert.Equal(new[] {
          "created|2 KB|Created||2", "updated|2 KB|Updated||2", "failed|0 KB|Update failed.||4", "notfound|1 KB|Url not found.||3",
          "ok|?|No Update Required||1", "error|1 KB|No Update Required|Error: disk full|4" }, rows);
        Assert.Equal("Update Report: Reported", form.Text);
        // Retry is expected to show, with failed items in the list.
        Assert.True(form.Controls["c_Button_Retry"].Visible);
      }
    }
  }
}
