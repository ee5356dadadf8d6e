using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using LaunchGalrario.Configuration;
using LaunchGalrario.Updateing;

namespace LaunchGalrario {
  public static class Program {
    public static string ProgramDirectoryName {
      get { return AppDomain.CurrentDomain.BaseDirectory; }
    }

    // A relative client root lies under the program's folder.
    public static string ClientRootDirectoryName {
      get { return Path.GetFullPath(Path.Combine(ProgramDirectoryName, LauncherConfiguration.ClientRootDirectory)); }
    }

    public static LauncherConfigurationSection LauncherConfiguration {
      get { return (LauncherConfigurationSection)ConfigurationManager.GetSection("launcher"); }
    }

    // Appends the message and the exception to LaunchGalrario.log in the program's folder.
    public static void LogException(Exception ex, string message) {
      File.AppendAllText(Path.Combine(ProgramDirectoryName, "LaunchGalrario.log"),
        String.Format("{0:u} {1}{2}{3}{2}{2}", DateTime.Now, message, Environment.NewLine, ex));
    }

    // "/resetupdates" deletes every task's version file; else every update task runs in order.
    [STAThread]
    public static void Main(string[] args) {
      Application.EnableVisualStyles();
      try {
        if (Array.Exists(args, arg => String.Equals(arg, "/resetupdates", StringComparison.OrdinalIgnoreCase))) {
          UpdateUtility.ResetAllUpdates();
          return;
        }
        foreach (AutoUpdateTaskConfigurationElement updateTask in LauncherConfiguration.AutoUpdate.AutoUpdateTasks) {
          if (RunUpdateTask(UpdateUtility.GetUpdaterForConfiguration(updateTask))) {
            Application.Restart();
            return;
          }
        }
      } catch (Exception ex) {
        LogException(ex, ex.Message);
        MessageBox.Show(ex.Message, "LaunchGalrario", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    // Checks and updates the task's files and shows the report where files were fetched, again
    // for each Retry. True when the launcher is to restart.
    private static bool RunUpdateTask(Updater updater) {
      DialogResult dialogResult;
      do {
        UpdateCheckResult result = updater.CheckForUpdates();
        if (result == UpdateCheckResult.Timeout || result == UpdateCheckResult.Error) {
          MessageBox.Show(String.Format("The update \"{0}\" failed: {1}.", updater.Name, result == UpdateCheckResult.Timeout ? "the server did not answer in time" : "see LaunchGalrario.log"),
            "LaunchGalrario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return false;
        }
        if (result == UpdateCheckResult.NoUpdatesAvailable) {
          return false;
        }
        updater.Update();
        if (result != UpdateCheckResult.DownloadRequired) {
          return false;
        }
        using (FormUpdateReport form = new FormUpdateReport()) {
          form.Updater = updater;
          dialogResult = form.ShowDialog();
        }
      } while (dialogResult == DialogResult.Retry);
      return updater.RestartOnUpdate && !updater.UpdateErrorsOccured;
    }
  }
}
