/*
 * Defines the codes for an update check's outcome, each file's check state and error, and version
 * comparison modes.
 */
using System;

namespace LaunchGalrario.Updateing
{
	public enum UpdateCheckResult
	{
		None,
		NoUpdatesAvailable,
		UpdateAvailable,
		DownloadRequired,
		Timeout,
		Error
	}

	public enum UpdateCheckStatus
	{
		Ok,
		NotExisiting,
		LengthMismatch,
		HashMismatch
	}

	public enum UpdateError
	{
		None,
		UrlNotFound,
		CannotUpdateFile
	}

	public enum VersionCompareMode
	{
		SameText,
		Number,
		Version
	}
}
