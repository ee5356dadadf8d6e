/*
 * Builds and manages auto-update helpers from the launcher configuration.
 * GetUpdaterForConfiguration turns one configured task into an Updater: it picks the updater type,
 * resolves the target directory and expands path macros in the version file name. It also prefixes
 * that file name with the task name, cleaned by ReplaceInvalidFileNameCharacters. ResetAllUpdates
 * runs every configured task through that method and deletes each resulting version file.
 * CanWriteToDirectory is a standalone probe that tries to create and remove a temporary file.
 */
using System;
using System.IO;

using LaunchGalrario.Configuration;


namespace LaunchGalrario.Updateing
{
	public static class UpdateUtility
	{
		#region CanWriteToDirectory

		public static bool CanWriteToDirectory(string directoryName)
		{
			// Any existing file with this name is overwritten and then deleted.
			string filename = Path.Combine(directoryName, "WriteAccessTest.tmp");

			try
			{
				File.WriteAllBytes(filename, new byte[0]);

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				// Cleanup errors are swallowed so that the result reflects only whether the write
				// succeeded.
				try
				{
					if (File.Exists(filename))
						File.Delete(filename);
				}
				catch { }
			}
		}

		#endregion

		#region GetUpdaterForConfiguration

		public static Updater GetUpdaterForConfiguration(AutoUpdateTaskConfigurationElement updateTask)
		{
			Updater updater;
			Type type;
			// An empty Type uses the base Updater. Otherwise an unknown type name makes
			// Type.GetType return null, so instantiation or the cast fails and is rethrown as an
			// ApplicationException.
			if (!String.IsNullOrEmpty(updateTask.Type))
			{
				try
				{
					type = Type.GetType(updateTask.Type);

					updater = (Updater)Activator.CreateInstance(type);
				}
				catch
				{
					throw new ApplicationException(String.Format("Could not instanciate updater object for update task.\nName: {0}\nType: {1}", updateTask.Name,
						updateTask.Type));
				}
			}
			else
			{
				updater = new Updater();
			}

			updater.Name = updateTask.Name;

			// Only a task named Client (case-insensitive) gets the client root as its target
			// directory.
			if (String.Equals(updater.Name, "Client", StringComparison.CurrentCultureIgnoreCase))
				updater.TargetDirectoryName = Program.ClientRootDirectoryName;
			else
				updater.TargetDirectoryName = String.Empty;

			string filename;
			string prefix = ReplaceInvalidFileNameCharacters(updater.Name) + "-";

			filename = updateTask.VersionFileName;
			if (!String.IsNullOrEmpty(filename))
			{
				// Only one leading macro is expanded: it is removed and the rest is combined with
				// the directory it names.
				if (filename.StartsWith("$(TargetDirectory)", StringComparison.CurrentCultureIgnoreCase))
					filename = Path.Combine(updater.TargetDirectoryName, filename.Substring("$(TargetDirectory)".Length));
				else if (filename.StartsWith("$(ClientRootDirectory)", StringComparison.CurrentCultureIgnoreCase))
					filename = Path.Combine(Program.ClientRootDirectoryName, filename.Substring("$(ClientRootDirectory)".Length));
				else if (filename.StartsWith("$(Net7BinDirectory)", StringComparison.CurrentCultureIgnoreCase))
					filename = Path.Combine(Program.ProgramDirectoryName, filename.Substring("$(Net7BinDirectory)".Length));
				else if (filename.StartsWith("$(Net7Directory)", StringComparison.CurrentCultureIgnoreCase))
					filename = Path.Combine(LauncherUtility.GetParentDirectoryName(Program.ProgramDirectoryName), filename.Substring("$(Net7Directory)".Length));
			}
			// For a version file "data\ver.txt" and task name "Client", this gives
			// "data\Client-ver.txt", so tasks sharing a file name still get separate files.
			updater.VersionFileName = Path.Combine(Path.GetDirectoryName(filename), prefix + Path.GetFileName(filename));

			updater.VersionCompareMode = updateTask.VersionCompareMode;
			updater.RestartOnUpdate = updateTask.RestartOnUpdate;
			updater.ChangelogFileUrl = updateTask.ChangelogFileUrl;
			updater.FilesBaseUrl = updateTask.GetFilesBaseUrl();
			updater.FileListUrl = updateTask.GetFileListUrl();
			updater.VersionFileUrl = updateTask.GetVersionFileUrl();
			
			return updater;
		}

		#endregion

		#region ResetAllUpdates

		public static void ResetAllUpdates()
		{
			Updater updater;
			string filename;
			string errorMessage;

			// The first deletion failure is logged and rethrown, so tasks after it are not reset.
			foreach (AutoUpdateTaskConfigurationElement updateTask in Program.LauncherConfiguration.AutoUpdate.AutoUpdateTasks)
			{
				updater = GetUpdaterForConfiguration(updateTask);
				filename = updater.VersionFileName;
				try
				{
					if (File.Exists(filename))
						File.Delete(filename);
				}
				catch (Exception ex)
				{
					errorMessage = String.Format("Could not delete version file for update \"{0}\".\nFileName: {1}\nDetails: {2}", updateTask.Name, filename,
						ex.Message);
					Program.LogException(ex, errorMessage);
					throw new ApplicationException(errorMessage, ex);
				}
			}
		}

		#endregion

		#region ReplaceInvalidFileNameCharacters

		static readonly char[] InvalidFileNameChars;

		static UpdateUtility()
		{
			InvalidFileNameChars = Path.GetInvalidFileNameChars();
			// Sorting is required because ReplaceInvalidFileNameCharacters looks characters up
			// with a binary search.
			Array.Sort(InvalidFileNameChars);
		}

		/// <summary>
		/// Invalid characters are dropped rather than substituted. Valid ones are compacted to the
		/// front of the copy, and j counts them, so "a/b" becomes "ab".
		/// </summary>
		public static string ReplaceInvalidFileNameCharacters(string value)
		{
			int j = 0;
			char[] result = value.ToCharArray();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];

				if (Array.BinarySearch(InvalidFileNameChars, c) < 0)
					result[j++] = c;
			}

			return new String(result, 0, j);
		}

		#endregion
	}
}
