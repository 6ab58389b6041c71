/*
 * Declares empty event-argument classes, one for each content step: apply, availability check and
 * its context string, preview prepare and hide, cancel, set up and tear down. None carries data,
 * so a handler learns only which step was raised.
 */
using System;

namespace DevExpress.Refactor.Core {
	/// <summary>
	/// Event args of the refactoring handlers in DelegateDefinitions.cs.
	/// </summary>
	public class ApplyContentEventArgs : EventArgs {
	}
	public class CheckContentAvailabilityEventArgs : EventArgs {
	}
	public class GetContentAvailabilityContextStringEventArgs : EventArgs {
	}
	public class HideContentPreviewEventArgs : EventArgs {
	}
	public class PrepareContentPreviewEventArgs : EventArgs {
	}
	public class ContentCancelledEventArgs : EventArgs {
	}
	public class SetUpContentEventArgs : EventArgs {
	}
	public class TearDownContentEventArgs : EventArgs {
	}
}
