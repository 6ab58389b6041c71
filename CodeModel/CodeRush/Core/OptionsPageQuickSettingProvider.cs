using System;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// 	 <para>Represents an object that provides the quick settings for an <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</para>
	/// </summary>
	public class OptionsPageQuickSettingProvider
	{
		/// <summary>
		/// 	 <para> Represents a method that will handle platform's <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider.CommitChanges"/> event.</para>
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="args">An event object describing the event and its parameters.</param>
		public delegate void CommitChangesEventHandler(object sender, QuickSettingProviderCommitChangesEventArgs args);
		/// <summary>
		/// Raised by OnPrepareControls; the event itself is typed as plain EventHandler, so this
		/// delegate is not what subscribers bind to.
		/// </summary>
		public delegate void PrepareControlsEventHandler(object sender, EventArgs args);
		/// <summary>
		/// 	 <para> Represents a method that will handle platform's <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider.RestoreDefaults"/> event.</para>
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="args">An event object describing the event and its parameters.</param>
		public delegate void RestoreDefaultsEventHandler(object sender, QuickSettingProviderRestoreDefaultsEventArgs args);

		/// <summary>
		/// 	 <para> Gets or sets the control that contains the quick setting elements.</para>
		/// </summary>
		public Control SettingVisualizer { get; set; }
		/// <summary>
		/// 	 <para>Gets or sets the category that will be added for the quick setting elements provided by the <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider"/>.</para>
		/// </summary>
		public string Category { get; set; }
		/// <summary>
		/// 	 <para> Gets or sets the index of the item in the <see cref="DevExpress.CodeRush.Menu.PopupMenus.QuickSettingsMenu.Providers">DevExpress.CodeRush.Menu.PopupMenus.QuickSettingsMenu.Providers</see> collection, which is associated with the current <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider"/>.</para>
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Backing fields for the custom event accessors below; null means no subscribers.
		/// </summary>
		private CommitChangesEventHandler _CommitChanges;
		private EventHandler _PrepareControls;
		private RestoreDefaultsEventHandler _RestoreDefaults;
		/// <summary>
		/// 	 <para>Fires after the user changes quick settings.</para>
		/// </summary>
		public event CommitChangesEventHandler CommitChanges {
			// Lock-free subscribe: combine into a new delegate and publish it only if the field
			// still holds the value read, retrying otherwise, so concurrent adds never drop a
			// handler.
			add {
				CommitChangesEventHandler prev;
				CommitChangesEventHandler curr = _CommitChanges;
				do {
					prev = curr;
					CommitChangesEventHandler next = (CommitChangesEventHandler) Delegate.Combine(prev, value);
					// CompareExchange returns the field's value before the swap; if it differs
					// from prev another thread won the race and the loop retries with that value.
					curr = System.Threading.Interlocked.CompareExchange(ref _CommitChanges, next, prev);
				} while (curr != prev);
			}
			remove {
				CommitChangesEventHandler prev;
				CommitChangesEventHandler curr = _CommitChanges;
				do {
					prev = curr;
					// Removing a handler that was never added leaves the list unchanged and still
					// ends the loop after one pass.
					CommitChangesEventHandler next = (CommitChangesEventHandler) Delegate.Remove(prev, value);
					curr = System.Threading.Interlocked.CompareExchange(ref _CommitChanges, next, prev);
				} while (curr != prev);
			}
		}
		/// <summary>
		/// Uses the same compare-and-swap add/remove pattern as CommitChanges.
		/// </summary>
		public event EventHandler PrepareControls {
			add {
				EventHandler prev;
				EventHandler curr = _PrepareControls;
				do {
					prev = curr;
					EventHandler next = (EventHandler) Delegate.Combine(prev, value);
					curr = System.Threading.Interlocked.CompareExchange(ref _PrepareControls, next, prev);
				} while (curr != prev);
			}
			remove {
				EventHandler prev;
				EventHandler curr = _PrepareControls;
				do {
					prev = curr;
					EventHandler next = (EventHandler) Delegate.Remove(prev, value);
					curr = System.Threading.Interlocked.CompareExchange(ref _PrepareControls, next, prev);
				} while (curr != prev);
			}
		}
		/// <summary>
		/// 	 <para>Fires when the quick settings are restored to their defaults.</para>
		/// </summary>
		public event RestoreDefaultsEventHandler RestoreDefaults {
			add {
				RestoreDefaultsEventHandler prev;
				RestoreDefaultsEventHandler curr = _RestoreDefaults;
				do {
					prev = curr;
					RestoreDefaultsEventHandler next = (RestoreDefaultsEventHandler) Delegate.Combine(prev, value);
					curr = System.Threading.Interlocked.CompareExchange(ref _RestoreDefaults, next, prev);
				} while (curr != prev);
			}
			remove {
				RestoreDefaultsEventHandler prev;
				RestoreDefaultsEventHandler curr = _RestoreDefaults;
				do {
					prev = curr;
					RestoreDefaultsEventHandler next = (RestoreDefaultsEventHandler) Delegate.Remove(prev, value);
					curr = System.Threading.Interlocked.CompareExchange(ref _RestoreDefaults, next, prev);
				} while (curr != prev);
			}
		}

		/// <summary>
		/// <para>Raises the <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider.CommitChanges"/> event.</para>
		/// </summary>
		public virtual void OnCommitChanges() {
			// Copy to a local first so a concurrent unsubscribe between the null test and the call
			// cannot leave a null delegate to invoke.
			CommitChangesEventHandler handler = _CommitChanges;
			if (handler == null)
				return;
			// Arguments carry the SettingVisualizer as it is at raise time, which may be null if
			// none was assigned.
			QuickSettingProviderCommitChangesEventArgs args = new QuickSettingProviderCommitChangesEventArgs(SettingVisualizer);
			try {
				// A throwing handler is logged and swallowed, so later handlers in the invocation
				// list are skipped but the caller never sees the exception.
				handler(this, args);
			} catch (Exception ex) {
				DevExpress.CodeRush.Diagnostics.Core.Log.SendException(ex);
			}
		}
		/// <summary>
		/// Unlike the other raisers, this passes plain EventArgs with no visualizer.
		/// </summary>
		public virtual void OnPrepareControls() {
			EventHandler handler = _PrepareControls;
			if (handler == null)
				return;
			EventArgs args = new EventArgs();
			try {
				handler(this, args);
			} catch (Exception ex) {
				DevExpress.CodeRush.Diagnostics.Core.Log.SendException(ex);
			}
		}
		/// <summary>
		/// <para>Raises the <see cref="DevExpress.CodeRush.Core.OptionsPageQuickSettingProvider.RestoreDefaults"/> event.</para>
		/// </summary>
		public virtual void OnRestoreDefaults() {
			// Same snapshot-and-null-check pattern as OnCommitChanges.
			RestoreDefaultsEventHandler handler = _RestoreDefaults;
			if (handler == null)
				return;
			QuickSettingProviderRestoreDefaultsEventArgs args = new QuickSettingProviderRestoreDefaultsEventArgs(SettingVisualizer);
			try {
				handler(this, args);
			} catch (Exception ex) {
				DevExpress.CodeRush.Diagnostics.Core.Log.SendException(ex);
			}
		}
	}
}
