/*
 * Declares the handler signatures for refactoring events. Each refactoring delegate takes a sender
 * and one of the Content event argument classes imported from DevExpress.CodeRush.Core.
 */
using DevExpress.CodeRush.Core;

namespace DevExpress.Refactor.Core {
	/// <summary>
	/// These delegates return void, so any result must go back through the argument object or other
	/// shared state.
	/// </summary>
	public delegate void ApplyRefactoringEventHandler(object sender, ApplyContentEventArgs ea);
	public delegate void CheckAvailabilityEventHandler(object sender, CheckContentAvailabilityEventArgs ea);
	public delegate void GetAvailabilityContextStringEventHandler(object sender, GetContentAvailabilityContextStringEventArgs ea);
	public delegate void HideRefactoringPreviewEventHandler(object sender, HideContentPreviewEventArgs ea);
	public delegate void PrepareRefactoringPreviewEventHandler(object sender, PrepareContentPreviewEventArgs ea);
	public delegate void RefactoringCancelledEventHandler(object sender, ContentCancelledEventArgs ea);
	public delegate void SetUpRefactoringEventHandler(object sender, SetUpContentEventArgs ea);
	public delegate void TearDownRefactoringEventHandler(object sender, TearDownContentEventArgs ea);
}
