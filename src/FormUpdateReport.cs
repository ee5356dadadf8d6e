/*
 * Shows an Updater's items in a details list, one row per item with its file, size, check result
 * and any error. Assign the Updater property before the form loads, because the list is filled
 * only once, on Load. The Retry button appears only when the updater reports errors, and it closes
 * the form with DialogResult.Retry.
 */
using System;
using System.Windows.Forms;
using LaunchGalrario.Updateing;
using System.Drawing;

namespace LaunchGalrario {
  public partial class FormUpdateReport : Form {
    private Updater m_Updater;

    public FormUpdateReport() {
      InitializeComponent();
      // Images are indexed by the order they are added, and the report code relies on it: 0
      // information, 1 OK, 2 updated, 3 warning, 4 error.
      c_ImageList.Images.Add(LauncherResources.StatusInformation);
      c_ImageList.Images.Add(LauncherResources.StatusOk);
      c_ImageList.Images.Add(LauncherResources.StatusUpdated);
      c_ImageList.Images.Add(LauncherResources.Warning_16x16x32);
      c_ImageList.Images.Add(LauncherResources.Error_16x16x32);
    }

    private void FormUpdateReport_Load(object sender, EventArgs e) {
      // Without an Updater the list stays empty, and setting Updater after Load does not fill it.
      if (m_Updater != null) {
        DoDisplayUpdateReport();
      }
    }

    private void DoDisplayUpdateReport() {
      c_ListView.BeginUpdate();
      try {
        c_ListView.Items.Clear();

        ListViewItem item;
        string strLength;
        long length;
        string status;

        foreach (UpdateItem updateItem in Updater.Items) {
          item = new ListViewItem();
          // A new item already holds one subitem, so five more give six cells, one per column,
          // each addressed by its column's Index.
          item.SubItems.Add(String.Empty);
          item.SubItems.Add(String.Empty);
          item.SubItems.Add(String.Empty);
          item.SubItems.Add(String.Empty);
          item.SubItems.Add(String.Empty);
          item.SubItems[c_ColumnHeader_File.Index].Text = updateItem.FileNameRelative;
          item.SubItems[c_ColumnHeader_Url.Index].Text = updateItem.FileUrl;
          item.SubItems[c_ColumnHeader_LocalPath.Index].Text = updateItem.FileName;
          // Size is shown in KB rounded up: 1500 bytes divides to 1 with a remainder, so 2 KB,
          // while 2048 gives exactly 2 KB.
          if (updateItem.LengthExpected.HasValue) {
            length = updateItem.LengthExpected.Value;
            if (length == 0) {
              strLength = "0 KB";
            } else if ((length % 1024) == 0) {
              strLength = (length / 1024).ToString("N0") + " KB";
            } else {
              strLength = ((length / 1024) + 1).ToString("N0") + " KB";
            }
          } else {
            strLength = "?";
          }
          item.SubItems[c_ColumnHeader_Length.Index].Text = strLength;
          // Count is taken before this item is added, so rows at odd positions (the second, the
          // fourth and so on) get the WhiteSmoke stripe.
          item.BackColor = (c_ListView.Items.Count % 2 == 1 ? System.Drawing.Color.WhiteSmoke : c_ListView.BackColor);

          // Only a missing, wrong-length or wrong-hash file gets an update result; every other
          // check status is reported as needing no update.
          switch (updateItem.CheckStatus) {
            case UpdateCheckStatus.NotExisiting:
            case UpdateCheckStatus.LengthMismatch:
            case UpdateCheckStatus.HashMismatch:
              switch (updateItem.UpdateError) {
                case UpdateError.None:
                  status = (updateItem.CheckStatus == UpdateCheckStatus.NotExisiting ? "Created" : "Updated");
                  item.ImageIndex = 2;
                  break;
                case UpdateError.CannotUpdateFile:
                  status = "Update failed.";
                  item.ImageIndex = 4;
                  break;
                case UpdateError.UrlNotFound:
                  status = "Url not found.";
                  item.ImageIndex = 3;
                  break;
                default:
                  status = updateItem.UpdateError.ToString();
                  break;
              }
              break;
            default:
              status = "No Update Required";
              item.ImageIndex = 1;
              break;
          }
          item.SubItems[c_ColumnHeader_Status.Index].Text = status;

          // A recorded exception replaces the icon with the error image, whatever the status
          // switch chose.
          if (updateItem.Error != null) {
            item.SubItems[c_ColumnHeader_Comment.Index].Text = "Error: " + updateItem.Error.Message;
            item.ImageIndex = 4;
          }
          c_ListView.Items.Add(item);
        }
      } finally {
        c_ListView.EndUpdate();
      }
      this.Text = "Update Report: " + Updater.Name;
      c_Button_Retry.Visible = Updater.UpdateErrorsOccured;
    }

    public Updater Updater {
      get { return m_Updater; }
      set {
        m_Updater = value;
      }
    }

    private void c_Button_Close_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.None;
      Close();
    }

    private void c_Button_Retry_Click(object sender, EventArgs e) {
      DialogResult = DialogResult.Retry;
      Close();
    }

  }
}
