/*
 * Runs the launcher's entry point in two ways. Once it runs in-process with the reset switch, and
 * once as a separate mono process driven through its dialogs with xdotool against a local test
 * server. The end-to-end test counts version file requests to see that the launcher checked,
 * retried and restarted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace LaunchGalrario.Tests {
  public class ProgramTests {
    [Fact]
    public void ResetUpdatesSwitchDeletesEveryTasksVersionFile() {
      // The folders where the test expects the configured Client and Tools tasks to keep their
      // version files.
      string[] versionFileNames = {
        Path.Combine(Program.ClientRootDirectoryName, "Client-version.txt"),
        Path.Combine(Program.ClientRootDirectoryName, "tools", "Tools-version.txt") };
      foreach (string fileName in versionFileNames) {
        Directory.CreateDirectory(Path.GetDirectoryName(fileName));
        File.WriteAllText(fileName, "1");
      }

      Program.Main(new[] { "/resetupdates" });

      Assert.DoesNotContain(versionFileNames, File.Exists);
    }

    /// <summary>
    /// Runs xdotool with the given arguments and returns its trimmed output, such as window ids one
    /// per line.
    /// </summary>
    private static string Xdotool(string arguments) {
      using (Process process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true })) {
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output.Trim();
      }
    }

    // Waits for a visible report window other than the one given, and returns its id.
    private static string WaitForReport(string previous) {
      // Polls 300 times, 200 ms apart, for about a minute. A retried check opens a fresh report
      // window, so its id differs from the previous one.
      for (int i = 0; i < 300; i++) {
        string window = Xdotool("search --onlyvisible --name \"Update Report: Client\"").Split('\n').FirstOrDefault(id => id.Length > 0 && id != previous);
        if (window != null) {
          return window;
        }
        Thread.Sleep(200);
      }
      throw new TimeoutException("No update report was shown.");
    }

    // Runs the launcher as a user does: its report's Retry fetches the file the first try lacked,
    // Close goes on, and restartOnUpdate starts it again, which finds no update.
    [Fact]
    public void LauncherUpdatesTheClientRetriesOnRequestAndRestarts() {
      using (TestUpdateServer server = new TestUpdateServer()) {
        string programDirectoryName = Path.Combine(server.RootDirectoryName, "program");
        Directory.CreateDirectory(programDirectoryName);
        string exeFileName = Path.Combine(programDirectoryName, "LaunchGalrario.exe");
        File.Copy(typeof(Program).Assembly.Location, exeFileName);
        // Points the copied config at the test server and turns on restartOnUpdate. The Replace
        // only takes hold if the config holds that exact baseUrl text.
        File.WriteAllText(exeFileName + ".config", File.ReadAllText(typeof(Program).Assembly.Location + ".config")
          .Replace("baseUrl=\"http://127.0.0.1:8080/\"", "baseUrl=\"" + server.BaseUrl + "\" restartOnUpdate=\"true\""));
        server.Put("version.txt", "1");
        server.Put("filelist.txt", UpdaterTests.FileListLine("a.txt", "a") + "\n" + UpdaterTests.FileListLine("data/b.txt", "b"));
        // files/data/b.txt is left out, so the first download gets a 404 and the report offers
        // Retry.
        server.Put("files/a.txt", "a");

        using (Process launcher = Process.Start(new ProcessStartInfo("mono", "\"" + exeFileName + "\"") { UseShellExecute = false })) {
          try {
            string report = WaitForReport(null);
            server.Put("files/data/b.txt", "b");
            Xdotool("windowfocus --sync " + report + " key alt+r");
            Xdotool("windowfocus --sync " + WaitForReport(report) + " key alt+c");
            Assert.True(launcher.WaitForExit(60000));
          } finally {
            if (!launcher.HasExited) {
              launcher.Kill();
            }
          }
        }
        // The restarted launcher is a new process that the handle above does not track, so the
        // test waits for its version request.
        for (int i = 0; i < 300 && server.RequestCount("version.txt") < 3; i++) {
          Thread.Sleep(200);
        }

        // There are three requests: the first check, the check after Retry, and the check of the
        // restarted launcher, which finds version 1 already written and stops.
        Assert.Equal(3, server.RequestCount("version.txt"));
        string clientDirectoryName = Path.Combine(programDirectoryName, "Client");
        Assert.Equal("a", File.ReadAllText(Path.Combine(clientDirectoryName, "a.txt")));
        Assert.Equal("b", File.ReadAllText(Path.Combine(clientDirectoryName, "data", "b.txt")));
        Assert.Equal("1", File.ReadAllText(Path.Combine(clientDirectoryName, "Client-version.txt")));
      }
    }
  }
}
