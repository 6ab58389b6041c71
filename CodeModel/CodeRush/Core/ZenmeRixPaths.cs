using System.IO;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// Where the plug-in is installed and keeps its settings, and its registry key below the
	/// host's.
	/// </summary>
	public class ZenmeRixPaths
	{
		private static ZenmeRixPaths _Instance;

		private ZenmeRixPaths()
		{
		}

		public static ZenmeRixPaths GetInstance()
		{
			if (_Instance == null)
				_Instance = new ZenmeRixPaths();
			return _Instance;
		}

		/// <summary>
		/// The folder of the plug-in's assembly.
		/// </summary>
		public string InstallPath { get { return Path.GetDirectoryName(typeof(ZenmeRixPaths).Assembly.Location); } }
		/// <summary>
		/// The "Settings" folder inside the install folder.
		/// </summary>
		public string SettingsInstallPath { get { return Path.Combine(InstallPath, "Settings"); } }
		/// <summary>
		/// The host's registry root followed by the plug-in's assembly name.
		/// </summary>
		public string RegistryRoot { get { return CodeRush.ApplicationObject.RegistryRoot + "\\" + typeof(ZenmeRixPaths).Assembly.GetName().Name; } }
	}
}
