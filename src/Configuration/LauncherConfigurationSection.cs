using System;
using System.Configuration;


namespace LaunchGalrario.Configuration
{
	/// <summary>
	/// The launcher section of LaunchGalrario.exe.config. A relative clientRootDirectory lies
	/// under the program's folder.
	/// </summary>
	public class LauncherConfigurationSection : ConfigurationSection
	{
		#region ClientRootDirectory

		[ConfigurationProperty("clientRootDirectory", DefaultValue = "Client")]
		public string ClientRootDirectory
		{
			get { return (string)this["clientRootDirectory"]; }
		}

		#endregion

		#region AutoUpdate

		[ConfigurationProperty("autoUpdate")]
		public AutoUpdateConfigurationElement AutoUpdate
		{
			get { return (AutoUpdateConfigurationElement)this["autoUpdate"]; }
		}

		#endregion
	}
}
