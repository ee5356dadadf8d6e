/*
 * Checks how UpdateUtility turns a task's configuration into an Updater: the target folder, the
 * version file path with its placeholders, the remote URLs, and the error for an unknown updater
 * type. CreateTask is shared with the updater tests.
 */
using System;
using System.IO;
using LaunchGalrario.Configuration;
using LaunchGalrario.Updateing;
using Xunit;

namespace LaunchGalrario.Tests {
  public class UpdateUtilityTests {
    /// <summary>
    /// Sets only the name, base URL and version file. Other properties keep their configured
    /// defaults, so the URLs end in version.txt, filelist.txt and files.
    /// </summary>
    public static AutoUpdateTaskConfigurationElement CreateTask(string name, string baseUrl, string versionFileName) {
      AutoUpdateTaskConfigurationElement updateTask = new AutoUpdateTaskConfigurationElement();
      updateTask.Name = name;
      updateTask.BaseUrl = baseUrl;
      updateTask.VersionFileName = versionFileName;
      return updateTask;
    }

    private static Updater CreateUpdater(string name, string versionFileName) {
      return UpdateUtility.GetUpdaterForConfiguration(CreateTask(name, "http://127.0.0.1:8080/client", versionFileName));
    }

    [Fact]
    public void CanWriteToDirectoryOnlyWhereTheFolderTakesAFile() {
      Assert.True(UpdateUtility.CanWriteToDirectory(Path.GetTempPath()));
      // A fresh random folder does not exist, so no file can be written there.
      Assert.False(UpdateUtility.CanWriteToDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))));
    }

    [Fact]
    public void GetUpdaterForConfigurationResolvesTheTargetAndTheVersionFile() {
      // The task name is put before the version file's name with a dash, giving
      // client-version.txt.
      Updater client = CreateUpdater("client", "$(TargetDirectory)version.txt");
      Assert.Equal(Program.ClientRootDirectoryName, client.TargetDirectoryName);
      Assert.Equal(Path.Combine(Program.ClientRootDirectoryName, "client-version.txt"), client.VersionFileName);
      Assert.Equal("http://127.0.0.1:8080/client/version.txt", client.VersionFileUrl);
      Assert.Equal("http://127.0.0.1:8080/client/filelist.txt", client.FileListUrl);
      Assert.Equal("http://127.0.0.1:8080/client/files", client.FilesBaseUrl);

      // The slash in the name is dropped in the version file name, giving AB-version.txt, and the
      // target folder comes out empty.
      Updater other = CreateUpdater("A/B", "$(ClientRootDirectory)version.txt");
      Assert.Equal(String.Empty, other.TargetDirectoryName);
      Assert.Equal(Path.Combine(Program.ClientRootDirectoryName, "AB-version.txt"), other.VersionFileName);
      // $(Net7BinDirectory) stands for the program folder and $(Net7Directory) for its parent.
      Assert.Equal(Path.Combine(Program.ProgramDirectoryName, "Bin-version.txt"), CreateUpdater("Bin", "$(Net7BinDirectory)version.txt").VersionFileName);
      Assert.Equal(Path.Combine(Path.GetFullPath(Path.Combine(Program.ProgramDirectoryName, "..")), "Net7-version.txt"),
        CreateUpdater("Net7", "$(Net7Directory)version.txt").VersionFileName);
    }

    [Fact]
    public void AnUnknownUpdaterTypeThrowsNamingTheTask() {
      AutoUpdateTaskConfigurationElement updateTask = new AutoUpdateTaskConfigurationElement();
      updateTask.Name = "Tools";
      updateTask.Type = "LaunchGalrario.Updateing.NoSuchUpdater";
      ApplicationException ex = Assert.Throws<ApplicationException>(() => UpdateUtility.GetUpdaterForConfiguration(updateTask));
      Assert.Contains("Name: Tools", ex.Message);
    }
  }
}
