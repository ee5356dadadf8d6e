using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

using LaunchGalrario.Cryptography;


namespace LaunchGalrario.Updateing
{
	/// <summary>
	/// Brings the files of one update task up to date. CheckForUpdates compares the remote version
	/// file with the local one and, where an update is available, checks every file of the file
	/// list; Update downloads the files that differ and then writes the local version file.
	/// </summary>
	public class Updater
	{
		#region Fields

		/// <summary>
		/// How long a request waits for the server, in milliseconds.
		/// </summary>
		const int RequestTimeout = 30000;

		string m_Name;
		string m_TargetDirectoryName;
		string m_VersionFileName;
		VersionCompareMode m_VersionCompareMode;
		bool m_RestartOnUpdate;
		string m_ChangelogFileUrl;
		string m_FilesBaseUrl;
		string m_FileListUrl;
		string m_VersionFileUrl;
		string m_RemoteVersion;
		List<UpdateItem> m_Items = new List<UpdateItem>();

		#endregion

		#region Properties

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public string TargetDirectoryName
		{
			get { return m_TargetDirectoryName; }
			set { m_TargetDirectoryName = value; }
		}

		public string VersionFileName
		{
			get { return m_VersionFileName; }
			set { m_VersionFileName = value; }
		}

		public VersionCompareMode VersionCompareMode
		{
			get { return m_VersionCompareMode; }
			set { m_VersionCompareMode = value; }
		}

		public bool RestartOnUpdate
		{
			get { return m_RestartOnUpdate; }
			set { m_RestartOnUpdate = value; }
		}

		public string ChangelogFileUrl
		{
			get { return m_ChangelogFileUrl; }
			set { m_ChangelogFileUrl = value; }
		}

		public string FilesBaseUrl
		{
			get { return m_FilesBaseUrl; }
			set { m_FilesBaseUrl = value; }
		}

		public string FileListUrl
		{
			get { return m_FileListUrl; }
			set { m_FileListUrl = value; }
		}

		public string VersionFileUrl
		{
			get { return m_VersionFileUrl; }
			set { m_VersionFileUrl = value; }
		}

		/// <summary>
		/// The files of the last check, one an entry of the file list.
		/// </summary>
		public List<UpdateItem> Items
		{
			get { return m_Items; }
		}

		public bool UpdateErrorsOccured
		{
			get { return m_Items.Exists(item => item.UpdateError != UpdateError.None); }
		}

		#endregion

		#region CheckForUpdates

		/// <summary>
		/// NoUpdatesAvailable where the remote version is not newer; else DownloadRequired where a
		/// listed file differs, and UpdateAvailable where none does.
		/// </summary>
		public UpdateCheckResult CheckForUpdates()
		{
			m_Items.Clear();
			try
			{
				m_RemoteVersion = DownloadString(m_VersionFileUrl);
				if (!IsNewerVersion(m_RemoteVersion))
					return UpdateCheckResult.NoUpdatesAvailable;

				foreach (string line in DownloadString(m_FileListUrl).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
					m_Items.Add(CheckFile(line));

				return (m_Items.Exists(item => item.IsUpdateRequired) ? UpdateCheckResult.DownloadRequired : UpdateCheckResult.UpdateAvailable);
			}
			catch (WebException ex) when (ex.Status == WebExceptionStatus.Timeout)
			{
				return UpdateCheckResult.Timeout;
			}
			catch (Exception ex)
			{
				Program.LogException(ex, String.Format("Could not check for updates of \"{0}\".", m_Name));
				return UpdateCheckResult.Error;
			}
		}

		/// <summary>
		/// A missing local version file always calls for an update.
		/// </summary>
		bool IsNewerVersion(string remoteVersion)
		{
			if (!File.Exists(m_VersionFileName))
				return true;

			string localVersion = File.ReadAllText(m_VersionFileName);
			switch (m_VersionCompareMode)
			{
				case VersionCompareMode.Number:
					return Decimal.Parse(remoteVersion, NumberStyles.Float, CultureInfo.InvariantCulture) > Decimal.Parse(localVersion, NumberStyles.Float, CultureInfo.InvariantCulture);
				case VersionCompareMode.Version:
					return new Version(remoteVersion.Trim()) > new Version(localVersion.Trim());
				default:
					return remoteVersion != localVersion;
			}
		}

		/// <summary>
		/// A line of the file list reads "relative/path|length|crc32", the CRC-32 as 8 hex digits.
		/// </summary>
		UpdateItem CheckFile(string line)
		{
			string[] fields = line.Split('|');
			UpdateItem item = new UpdateItem();

			item.FileNameRelative = fields[0];
			item.FileUrl = WebPath.Combine(m_FilesBaseUrl, fields[0]);
			item.FileName = Path.Combine(m_TargetDirectoryName, fields[0].Replace('/', Path.DirectorySeparatorChar));
			item.LengthExpected = Int64.Parse(fields[1], CultureInfo.InvariantCulture);
			item.Hash = fields[2];

			if (!File.Exists(item.FileName))
				item.CheckStatus = UpdateCheckStatus.NotExisiting;
			else if (item.Length != item.LengthExpected)
				item.CheckStatus = UpdateCheckStatus.LengthMismatch;
			else
			{
				using (FileStream stream = File.OpenRead(item.FileName))
				{
					if (!String.Equals(Crc32.ProcessStream(stream).ToString("X8"), item.Hash, StringComparison.OrdinalIgnoreCase))
						item.CheckStatus = UpdateCheckStatus.HashMismatch;
				}
			}
			item.IsUpdateRequired = (item.CheckStatus != UpdateCheckStatus.Ok);

			return item;
		}

		#endregion

		#region Update

		/// <summary>
		/// Downloads every file that the last check found to differ. The version file is written
		/// only when all of them succeed, so a failed update is checked again at the next start.
		/// </summary>
		public void Update()
		{
			foreach (UpdateItem item in m_Items)
			{
				if (!item.IsUpdateRequired)
					continue;

				try
				{
					Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(item.TargetFileName)));
					using (WebResponse response = CreateRequest(item.FileUrl).GetResponse())
					using (Stream stream = response.GetResponseStream())
					using (FileStream file = File.Create(item.TargetFileName))
						stream.CopyTo(file);
				}
				catch (Exception ex)
				{
					HttpWebResponse response = (ex is WebException ? ((WebException)ex).Response as HttpWebResponse : null);
					item.UpdateError = (response != null && response.StatusCode == HttpStatusCode.NotFound ? UpdateError.UrlNotFound : UpdateError.CannotUpdateFile);
					item.Error = ex;
				}
			}

			if (!UpdateErrorsOccured)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_VersionFileName)));
				File.WriteAllText(m_VersionFileName, m_RemoteVersion);
			}
		}

		#endregion

		#region Requests

		static HttpWebRequest CreateRequest(string url)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Timeout = RequestTimeout;
			request.ReadWriteTimeout = RequestTimeout;
			return request;
		}

		static string DownloadString(string url)
		{
			using (WebResponse response = CreateRequest(url).GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd();
		}

		#endregion
	}
}
