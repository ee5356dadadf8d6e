/*
 * Runs Updater against a local test server and real files under the client root folder. The tests
 * cover a full check and update, a missing remote file, a failed check, and each version compare
 * mode. Each test gets a fresh server and an empty client root, and builds file list lines with
 * the same CRC-32 the updater checks against. Parallel runs are turned off because the tests share
 * the client root, the log file and the version file on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LaunchGalrario.Configuration;
using LaunchGalrario.Cryptography;
using LaunchGalrario.Updateing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LaunchGalrario.Tests {
  public class UpdaterTests : IDisposable {
    private readonly TestUpdateServer m_Server = new TestUpdateServer();

    public UpdaterTests() {
      // xUnit makes a new instance for each test, so each test starts with no local files and no
      // version file, and the remote version counts as newer.
      if (Directory.Exists(Program.ClientRootDirectoryName)) {
        Directory.Delete(Program.ClientRootDirectoryName, true);
      }
    }

    public void Dispose() {
      m_Server.Dispose();
    }

    private Updater CreateUpdater(VersionCompareMode versionCompareMode) {
      AutoUpdateTaskConfigurationElement updateTask = UpdateUtilityTests.CreateTask("Client", m_Server.BaseUrl, "$(TargetDirectory)version.txt");
      updateTask.VersionCompareMode = versionCompareMode;
      return UpdateUtility.GetUpdaterForConfiguration(updateTask);
    }

    public static string FileListLine(string relativePath, string text) {
      // The length is the character count, which equals the byte count because the text is ASCII.
      return relativePath + "|" + text.Length + "|" + Crc32.Process(Encoding.ASCII.GetBytes(text)).ToString("X8");
    }

    private static void WriteClientFile(string relativePath, string text) {
      string fileName = Path.Combine(Program.ClientRootDirectoryName, relativePath);
      Directory.CreateDirectory(Path.GetDirectoryName(fileName));
      File.WriteAllText(fileName, text);
    }

    [Fact]
    public void FirstRunBringsEachFileUpToDateAndTheSecondFindsNoUpdate() {
      string[] names = { "new.txt", "sub/length.txt", "hash.txt", "ok.txt" };
      foreach (string name in names) {
        m_Server.Put("files/" + name, "content of " + name);
      }
      m_Server.Put("filelist.txt", String.Join("\n", names.Select(name => FileListLine(name, "content of " + name))));
      m_Server.Put("version.txt", "2");
      // Each local file sets up one check status. new.txt is absent, length.txt holds a shorter
      // text, and hash.txt has the same length with other letters, so only its CRC differs.
      WriteClientFile("sub/length.txt", "short");
      WriteClientFile("hash.txt", "CONTENT OF HASH.TXT");
      WriteClientFile("ok.txt", "content of ok.txt");
      Updater updater = CreateUpdater(VersionCompareMode.SameText);

      Assert.Equal(UpdateCheckResult.DownloadRequired, updater.CheckForUpdates());
      Assert.Equal(new[] { UpdateCheckStatus.NotExisiting, UpdateCheckStatus.LengthMismatch, UpdateCheckStatus.HashMismatch, UpdateCheckStatus.Ok },
        updater.Items.Select(item => item.CheckStatus).ToArray());
      updater.Update();

      Assert.False(updater.UpdateErrorsOccured);
      foreach (string name in names) {
        Assert.Equal("content of " + name, File.ReadAllText(Path.Combine(Program.ClientRootDirectoryName, name)));
      }
      // ok.txt was already right, so Update never asks for it.
      Assert.Equal(0, m_Server.RequestCount("files/ok.txt"));
      Assert.Equal("2", File.ReadAllText(Path.Combine(Program.ClientRootDirectoryName, "Client-version.txt")));
      // A fresh updater reads the version file just written, 2, which equals the remote one.
      Assert.Equal(UpdateCheckResult.NoUpdatesAvailable, CreateUpdater(VersionCompareMode.SameText).CheckForUpdates());
    }

    [Fact]
    public void AFileTheServerLacksIsUrlNotFoundAndNoVersionFileIsWritten() {
      // The file list names missing.txt, but the server has no files/missing.txt, so its download
      // gets a 404.
      m_Server.Put("filelist.txt", FileListLine("missing.txt", "missing"));
      m_Server.Put("version.txt", "2");
      Updater updater = CreateUpdater(VersionCompareMode.SameText);

      Assert.Equal(UpdateCheckResult.DownloadRequired, updater.CheckForUpdates());
      updater.Update();

      Assert.Equal(UpdateError.UrlNotFound, updater.Items[0].UpdateError);
      Assert.NotNull(updater.Items[0].Error);
      Assert.True(updater.UpdateErrorsOccured);
      Assert.False(File.Exists(updater.VersionFileName));
    }

    [Fact]
    public void ACheckThatFailsGivesErrorAndIsLogged() {
      Updater updater = CreateUpdater(VersionCompareMode.SameText);
      string logFileName = Path.Combine(Program.ProgramDirectoryName, "LaunchGalrario.log");
      // Deleting the log first means the Contains below sees this test's entry. With no
      // version.txt on the server, the check gets a 404, which is not a timeout.
      File.Delete(logFileName);

      Assert.Equal(UpdateCheckResult.Error, updater.CheckForUpdates());
      Assert.Contains("Could not check for updates of \"Client\".", File.ReadAllText(logFileName));
    }

    [Fact]
    public void EachCompareModeDecidesWhetherTheRemoteVersionIsNewer() {
      // An empty file list gives no items, so a newer version yields UpdateAvailable and not
      // DownloadRequired.
      m_Server.Put("filelist.txt", "");
      var cases = new[] {
        Tuple.Create(VersionCompareMode.SameText, "9", "10", UpdateCheckResult.UpdateAvailable),
        Tuple.Create(VersionCompareMode.SameText, "10", "10", UpdateCheckResult.NoUpdatesAvailable),
        Tuple.Create(VersionCompareMode.Number, "9.5", "10", UpdateCheckResult.NoUpdatesAvailable),
        Tuple.Create(VersionCompareMode.Number, "10.5", "10", UpdateCheckResult.UpdateAvailable),
        Tuple.Create(VersionCompareMode.Version, "1.9", "1.10", UpdateCheckResult.NoUpdatesAvailable),
        Tuple.Create(VersionCompareMode.Version, "1.10.1", "1.10", UpdateCheckResult.UpdateAvailable),
      };
      // Each case writes the local version and checks again. SameText calls 9 against 10 newer
      // just because they differ. Version compares fields as numbers, so 1.9 is older than 1.10,
      // and 1.10.1 is newer than 1.10.
      foreach (var c in cases) {
        m_Server.Put("version.txt", c.Item2);
        WriteClientFile("Client-version.txt", c.Item3);
        Assert.Equal(c.Item4, CreateUpdater(c.Item1).CheckForUpdates());
      }
    }
  }
}
