/*
 * Lets the configuration system create a task element for each entry it reads and index the
 * entries by their Name; Main walks the collection to run the tasks.
 */
using System;
using System.Configuration;


namespace LaunchGalrario.Configuration
{
	/// <summary>
	/// The update tasks, keyed by name.
	/// </summary>
	[ConfigurationCollection(typeof(AutoUpdateTaskConfigurationElement))]
	public class AutoUpdateTaskConfigurationElementCollection : ConfigurationElementCollection
	{
		#region ConfigurationElementCollection

		protected override ConfigurationElement CreateNewElement()
		{
			return new AutoUpdateTaskConfigurationElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((AutoUpdateTaskConfigurationElement)element).Name;
		}

		#endregion
	}
}
