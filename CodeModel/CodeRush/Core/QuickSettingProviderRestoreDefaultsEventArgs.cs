using System;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// 	 <para> Provides data for the <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider.RestoreDefaults"/> event.</para>
	/// </summary>
	public class QuickSettingProviderRestoreDefaultsEventArgs : EventArgs
	{
		/// <summary>
		/// Receives the provider's SettingVisualizer at the moment RestoreDefaults is raised, which
		/// may be null.
		/// </summary>
		public QuickSettingProviderRestoreDefaultsEventArgs(Control settingVisualizer)
		{
			_SettingVisualizer = settingVisualizer;
		}       
		private Control _SettingVisualizer;
		/// <summary>
		/// 	 <para> Gets a <see cref="System.Windows.Forms.Control"/>, that represents a page.</para>
		/// </summary>
		public Control SettingVisualizer{ 
			get{return _SettingVisualizer;}
		}
	}
}
