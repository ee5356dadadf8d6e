/*
 * Maps one entry of the launcher's tasks list to typed properties, and joins BaseUrl with the
 * three relative names to give the remote URLs the updater fetches. Only name and baseUrl must be
 * set. The rest fall back to their defaults, so a task with just those two reads version.txt,
 * filelist.txt and the files folder under BaseUrl.
 */
using System;
using System.Configuration;

using LaunchGalrario.Updateing;


namespace LaunchGalrario.Configuration
{
	/// <summary>
	/// One update task. The remote version file, file list and files folder lie under BaseUrl.
	/// </summary>
	public class AutoUpdateTaskConfigurationElement : ConfigurationElement
	{
		#region Properties

		/// <summary>
		/// The collection's key. The tests expect the local version file name to start with it, as
		/// in Client-version.txt.
		/// </summary>
		[ConfigurationProperty("name", IsKey = true, IsRequired = true)]
		public string Name
		{
			get { return (string)this["name"]; }
			set { this["name"] = value; }
		}

		/// <summary>
		/// The updater class; empty for the base Updater.
		/// </summary>
		[ConfigurationProperty("type")]
		public string Type
		{
			get { return (string)this["type"]; }
			set { this["type"] = value; }
		}

		/// <summary>
		/// The local file that holds the installed version. In the tests it starts with a
		/// placeholder such as $(TargetDirectory).
		/// </summary>
		[ConfigurationProperty("versionFileName")]
		public string VersionFileName
		{
			get { return (string)this["versionFileName"]; }
			set { this["versionFileName"] = value; }
		}

		/// <summary>
		/// SameText, the default, treats any difference in the text as a newer version.
		/// </summary>
		[ConfigurationProperty("versionCompareMode", DefaultValue = VersionCompareMode.SameText)]
		public VersionCompareMode VersionCompareMode
		{
			get { return (VersionCompareMode)this["versionCompareMode"]; }
			set { this["versionCompareMode"] = value; }
		}

		[ConfigurationProperty("restartOnUpdate", DefaultValue = false)]
		public bool RestartOnUpdate
		{
			get { return (bool)this["restartOnUpdate"]; }
			set { this["restartOnUpdate"] = value; }
		}

		[ConfigurationProperty("changelogFileUrl")]
		public string ChangelogFileUrl
		{
			get { return (string)this["changelogFileUrl"]; }
			set { this["changelogFileUrl"] = value; }
		}

		[ConfigurationProperty("baseUrl", IsRequired = true)]
		public string BaseUrl
		{
			get { return (string)this["baseUrl"]; }
			set { this["baseUrl"] = value; }
		}

		[ConfigurationProperty("versionFile", DefaultValue = "version.txt")]
		public string VersionFile
		{
			get { return (string)this["versionFile"]; }
			set { this["versionFile"] = value; }
		}

		[ConfigurationProperty("fileList", DefaultValue = "filelist.txt")]
		public string FileList
		{
			get { return (string)this["fileList"]; }
			set { this["fileList"] = value; }
		}

		[ConfigurationProperty("filesDirectory", DefaultValue = "files")]
		public string FilesDirectory
		{
			get { return (string)this["filesDirectory"]; }
			set { this["filesDirectory"] = value; }
		}

		#endregion

		#region Urls

		public string GetVersionFileUrl()
		{
			return WebPath.Combine(BaseUrl, VersionFile);
		}

		public string GetFileListUrl()
		{
			return WebPath.Combine(BaseUrl, FileList);
		}

		public string GetFilesBaseUrl()
		{
			return WebPath.Combine(BaseUrl, FilesDirectory);
		}

		#endregion
	}
}
