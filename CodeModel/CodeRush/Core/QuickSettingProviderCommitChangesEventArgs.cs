using System;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// Provides data for the <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider.CommitChanges"/> event.
	/// </summary>
	public class QuickSettingProviderCommitChangesEventArgs : EventArgs
	{
		/// <summary>
		/// The visualizer passed here is the provider's SettingVisualizer at raise time, possibly
		/// null.
		/// </summary>
		public QuickSettingProviderCommitChangesEventArgs(Control settingVisualizer)
		{
			_SettingVisualizer = settingVisualizer;
		}
		private Control _SettingVisualizer;
		/// <summary>
		/// Gets a <see cref="System.Windows.Forms.Control"/>, that represents a page.
		/// </summary>
		public Control SettingVisualizer { get { return _SettingVisualizer; } }
	}
}
