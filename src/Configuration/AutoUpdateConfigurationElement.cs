using System;
using System.Configuration;


namespace LaunchGalrario.Configuration
{
	public class AutoUpdateConfigurationElement : ConfigurationElement
	{
		#region AutoUpdateTasks

		/// <summary>
		/// The update tasks, run in the order in which they stand.
		/// </summary>
		[ConfigurationProperty("tasks")]
		public AutoUpdateTaskConfigurationElementCollection AutoUpdateTasks
		{
			get { return (AutoUpdateTaskConfigurationElementCollection)this["tasks"]; }
		}

		#endregion
	}
}
