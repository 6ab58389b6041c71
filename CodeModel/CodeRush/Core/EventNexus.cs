/*
 * Part of the static EventNexus, which relays Visual Studio events to its own handlers, either
 * through FireHandler under an enum key or through OnSolutionConfigurationChanged. The window sink
 * passes DTE window activated, closing, created and moved notifications on with their arguments,
 * and on Visual Studio 2010 or later CloseWindow removes a closed window and, when it was the one
 * PeekWindow reported, reports the next one as activated. The VSCore solution sink attaches to
 * Manager.Solution in Start, detaches in Stop and relays configuration changes. The enums supply
 * the group names and event keys.
 */
#region Using

using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.Common.EventsArgs;
using DevExpress.CodeRush.Diagnostics;
using DevExpress.CodeRush.StructuralParser;
using DevExpress.CodeRush.VSCore;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using EnvDTE;
using CREnumDeclaration = DevExpress.CodeRush.StructuralParser.Enumeration;
using EnvDTE80;

#endregion

namespace DevExpress.CodeRush.Core {
  public static partial class EventNexus {
    #region Event Wrappers
    partial class VSEventManager {
      partial class WindowEventSink : VSEventSink {
        /// <summary>
        /// Does nothing for a null window or before Visual Studio 2010. A closed window that is not
        /// the one PeekWindow returns is only removed; when it is, it is removed and the window
        /// PeekWindow returns next, if any, gets WindowActivated with the closed window as the one
        /// losing focus, e.g. with B on top and A next, closing B fires WindowActivated(A, B).
        /// </summary>
        void CloseWindow(EnvDTE.Window window) {
          if (window == null)
            return;
          if (!CodeRush.VSSettings.VersionAtLeast(VisualStudioVersion.VS2010))
            return;
          EnvDTE.Window windowOnTopOfStack = PeekWindow();
          // != compares references here, so the top-window path runs only when PeekWindow returns
          // the same object that was passed in.
          if (windowOnTopOfStack != window) {
            RemoveWindow(window);
            return;
          }
          RemoveWindow(window);
          EnvDTE.Window nextWindow = PeekWindow();
          if (nextWindow != null)
            FireHandler(EventKey.WindowActivated, nextWindow, window);
        }

        /// <summary>
        /// The DTE handlers forward their arguments to FireHandler unchanged and in the DTE order,
        /// for example window, Top, Left, Width, Height for a move.
        /// </summary>
        void ehWindowActivated(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus) {
          FireHandler(EventKey.WindowActivated, gotFocus, lostFocus);
        }
        void ehWindowClosing(EnvDTE.Window window) {
          FireHandler(EventKey.WindowClosing, window);
        }
        void ehWindowCreated(EnvDTE.Window window) {
          FireHandler(EventKey.WindowCreated, window);
        }
        void ehWindowMoved(EnvDTE.Window window, int Top, int Left, int Width, int Height) {
          FireHandler(EventKey.WindowMoved, window, Top, Left, Width, Height);
        }
      }
      /// <summary>
      /// Listens to configuration events on Manager.Solution; Start and Stop are expected to
      /// alternate, since each Start adds both handlers again and each Stop removes one copy of
      /// each.
      /// </summary>
      class VSCoreSolutionEventSink : VSEventSink {
        protected override void Start() {
          Manager.Solution.ActiveConfigurationChanged += ehActiveConfigurationChanged;
          Manager.Solution.ProjectConfigurationChanged += ehProjectConfigurationChanged;
        }

        protected override void Stop() {
          Manager.Solution.ActiveConfigurationChanged -= ehActiveConfigurationChanged;
          Manager.Solution.ProjectConfigurationChanged -= ehProjectConfigurationChanged;
        }

        /// <summary>
        /// Active configuration changes take a different route from project ones: they are wrapped
        /// in SolutionConfigurationChangedEventArgs and passed to OnSolutionConfigurationChanged
        /// instead of FireHandler.
        /// </summary>
        void ehActiveConfigurationChanged(string name) {
          OnSolutionConfigurationChanged(new SolutionConfigurationChangedEventArgs(name));
        }

        void ehProjectConfigurationChanged(ProjectConfigurationChangedEventArgs ea) {
          // Project configuration changes fire under CodeRushEventKey, not EventKey, with the
          // host's event args passed through as they are.
          FireHandler(CodeRushEventKey.ProjectConfigurationChanged, ea);
        }

        protected override string Name {
          get { return "VSCore Solution"; }
        }
      }
    }
    #endregion

    #region Enums
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering shifts
    /// the value of every later member.
    /// </summary>
    public enum VSEventGroup {
      Build,
      Command,
      Debugger,
      Document,
      DTE,
      Find,
      MiscellaneousFile,
      OutputWindow,
      ProjectItem,
      Selection,
      Solution,
      SolutionItem,
      TextEditor,
      Window,
      VSCoreSolution
    }

    /// <summary>
    /// Keys for host events passed to FireHandler, such as WindowActivated above; the
    /// EditorBrowsable attribute hides the type from IntelliSense without restricting its use, and
    /// values are implicit and positional like those of VSEventGroup.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum EventKey {
      BuildBegin,
      BuildDone,
      BuildProjectBegin,
      BuildProjectDone,
      DebuggerContextChanged,
      DebuggerEnterBreakMode,
      DebuggerEnterDesignMode,
      DebuggerEnterRunMode,
      DebuggerExceptionNotHandled,
      DebuggerExceptionThrown,
      DTEModeChanged,
      DTEBeginShutdown,
      DTEMacrosRuntimeReset,
      DTEStartupComplete,
      /// <summary>
      /// DocumentClosing, DocumentOpened, DocumentOpening and DocumentSaved also appear in
      /// CodeRushEventKey; the two enums are separate types, so a key must be qualified with its
      /// enum and the two values are not interchangeable.
      /// </summary>
      DocumentClosing,
      DocumentOpened,
      DocumentOpening,
      DocumentSaved,
      FindDone,
      MiscFileAdded,
      MiscFileRemoved,
      MiscFileRenamed,
      OutputWindowPaneAdded,
      OutputWindowPaneClearing,
      OutputWindowPaneUpdated,
      ProjectItemAdded,
      ProjectItemRemoved,
      ProjectItemRenamed,
      ProjectSelectionChange,
      SolutionAfterClosing,
      SolutionBeforeClosing,
      SolutionOpened,
      SolutionProjectAdded,
      SolutionProjectRemoved,
      SolutionProjectRenamed,
      SolutionQueryClose,
      SolutionRenamed,
      SolutionItemAdded,
      SolutionItemRemoved,
      SolutionItemRenamed,
      TextEditorLineChanged,
      /// <summary>
      /// Raised both for DTE activations and by CloseWindow when closing the top window leaves
      /// another window on top.
      /// </summary>
      WindowActivated,
      /// <summary>
      /// WindowClosing, WindowCreated and WindowMoved are fired directly from their DTE handlers
      /// with the same arguments.
      /// </summary>
      WindowClosing,
      WindowCreated,
      WindowMoved,
      FarCacheChanged,
      FarCacheInSync,
      DecorateLanguageElement,
      DecorateCodeIssue,
      DecorateEditor,
      ModalDialogActivated,
      ModalDialogDeActivated,
      BeforeProjectElementRemove,
      ReplacementStateChanged,
      FileChanged,
      /// <summary>
      /// The trailing comma after the last member is allowed by C# and adds no member.
      /// </summary>
      SolutionOpenedEventFired,
    }

    /// <summary>
    /// The second set of keys, used here for ProjectConfigurationChanged; like EventKey it is
    /// hidden from IntelliSense, and its values follow declaration order, counting from CaretMoved
    /// at 0.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum CodeRushEventKey {
      // Non-VS Editor Events
      CaretMoved,
      SelectionChanged,
      ClipboardChanged,
      BeforeCommandExecute,
      AfterCommandExecute,
      DocumentClosing,
      DocumentOpened,
      DocumentOpening,
      DocumentRenamed,
      DocumentSaved,
      InternalDocumentActivated,
      InternalDocumentDeactivated,
      DocumentActivated,
      DocumentDeactivated,
      InternalTextDocumentActivated,
      InternalTextDocumentDeactivated,
      TextDocumentActivated,
      TextDocumentDeactivated,
      TextDocumentReloaded,
      InternalEditorFontChanged,
      EditorFontChanged,
      EditorIdle,
      EditorMouseEnter,
      EditorMouseLeave,
      EditorMouseHover,
      EditorMouseDown,
      EditorMouseDoubleClick,
      EditorMouseUp,
      EditorMouseMove,
      EditorMouseWheel,
      EditorSizeChanged,
      EditorZoomLevelChanged,
      CreateTile,
      EditorValidateClipRegion,
      EditorValidateLanguageElementClipRegion,
      EditorPaint,
      EditorPaintForeground,
      EditorPaintBackground,
      EditorScrolled,
      EditorSetCursor,
      EditorMappingChanged,
      CodeRushLoaded,
      HookWindowActivate,
      HookWindowCreate,
      HookWindowDestroy,
      HookWindowSetFocus,
      IntellisenseActivated,
      IntellisenseDeactivated,
      TipWindowActivated,
      TipWindowDeactivated,
      DesignerActivated,
      DesignerDeactivated,
      DesignerCreated,
      DesignerClosing,
      TextViewCreated,
      TextViewActivated,
      TextViewDeactivated,
      MenuActivated,
      MenuDeactivated,
      MarkerDropped,
      MarkerCollected,
      GetAutoDeclareInfo,
      BeforeAutoDeclare,
      ShortcutsHintShow,
      ShortcutsHintHide,
      BeforeParse,
      AfterParse,
      AfterPreprocessMacro,
      ProcessTemplateExpansion,
      BeforeTemplateExpand,
      AfterTemplateExpand,
      KeyPressed,
      KeyDown,
      KeyUp,
      ModifierKeyStateChanged,
      LockKeyStateChanged,
      OptionsChanged,
      DocumentExtensionChanged,
      DocumentLanguageChanged,
      PreTextChanged,
      TextChanged,
      PreliminaryTextChangeCommit,
      FinalTextChangeCommit,
      PostTextChanged,
      EditorPaintLanguageElement,
      EditorPaintString,
      EditorPaintComment,
      EditorPaintXmlDocComment,
      EditorCharacterTyping,
      EditorCharacterTyped,
      EditorCharacterCancelled,
      /// <summary>
      /// EditorBrowsable Never on a member only hides it from IntelliSense listings; it keeps its
      /// place and value in the sequence.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)] TemplateUndoContextOpened,
      [EditorBrowsable(EditorBrowsableState.Never)] TemplateUndoContextClosing,
      [EditorBrowsable(EditorBrowsableState.Never)] ParserSuspended,
      [EditorBrowsable(EditorBrowsableState.Never)] ParserResumed,
      [EditorBrowsable(EditorBrowsableState.Never)] BeforeTextExpansion,
      [EditorBrowsable(EditorBrowsableState.Never)] AfterTextExpansion,
      [EditorBrowsable(EditorBrowsableState.Never)] TextExpansionsStarted,
      [EditorBrowsable(EditorBrowsableState.Never)] TextExpansionsFinished,
      CodeRushStateChanged,
      VisualStudioDeactivated,
      VisualStudioActivated,
      ReferenceAdded,
      ReferenceChanged,
      ReferenceRemoved,
      ImportAdded,
      ImportRemoved,
      UndoExecuting,
      UndoExecuted,
      RedoExecuting,
      RedoExecuted,
      RegionsCollapsed,
      RegionsExpanded,
      LanguageElementActivated,
      GetAvailableShortcuts,
      PopupMemberMenu,
      LinkedIdentifierActivated,
      LinkedIdentifierDeactivated,
      LinkedIdentifierItemActivated,
      LinkedIdentifierItemDeactivated,
      LinkedIdentifierChanged,
      LinkedIdentifierCommitted,
      LinkedIdentifierDispose,
      RefactoringActivated,
      RefactoringDeactivated,
      MenuShown,
      MenuHidden,
      MenuItemFocused,
      FeatureInvoked,
      /// <summary>
      /// Shares its name with the SolutionConfigurationChangedEventArgs that
      /// ehActiveConfigurationChanged creates, but that path goes through
      /// OnSolutionConfigurationChanged rather than a direct FireHandler call.
      /// </summary>
      SolutionConfigurationChanged,
      PreFilterKeyPressedEvent,
      SmartTagShowing,
      SmartTagHiding,
      SmartTagMenuHiding,
      LanguageOptionsChanged, // General language options changed.
      SetNewOptionPage,
      SolutionParsed,
      ProjectParsed,
      TextBufferAdded,
      TextBufferRemoved,
      TextBufferRemoving,
      TextBufferChanging,
      TextBufferChanged,
      TextBufferChangeCancelled,
      TextBufferRenamed,
      TextBufferChangesCommitted,
      UndoActionExecuting,
      UndoActionExecuted,
      UndoActionCancelled,
      RedoActionExecuting,
      RedoActionExecuted,
      RedoActionCancelled,
      TextFieldActivated,
      TextFieldDeactivated,
      TextFieldChanged,
      TextFieldCommitted,
      TextFieldDeleted,
      AllTextFieldsCommitted,
      CommandExecuting,
      CommandExecuted,
      AfterAddSolutionFiles,
      AfterRemoveSolutionFiles,
      AfterRenameSolutionFiles,
      AfterAddSolutionDirectories,
      AfterRemoveSolutionDirectories,
      AfterRenameSolutionDirectories,
      SolutionBuildStarting,
      SolutionBuildDone,
      ZenmeRixLoaded,
      ZenmeRixUnloading,
      VsTextEditPaneCreate,
      VsTextEditPaneBeforeDestroy,
      VsTextEditPaneDestroy,
      [EditorBrowsable(EditorBrowsableState.Never)] FontAndColorPrefsChanged,
      [EditorBrowsable(EditorBrowsableState.Never)] AfterFontAndColorPrefsChanged,
      EditorContextMenuShowing,
      BeforeCheckRefactoringAvailability,
      AfterCheckRefactoringAvailability,
      ActiveLanguageChanged,
      StructureChanged,
      BeforeCacheElementUpdate,
      AfterCacheElementUpdate,
      [EditorBrowsable(EditorBrowsableState.Never)] CodeIssueChecked,
      [EditorBrowsable(EditorBrowsableState.Never)] FileChecked,
      [EditorBrowsable(EditorBrowsableState.Never)] ChangeChecked,
      [EditorBrowsable(EditorBrowsableState.Never)] SolutionWideAnalysisStarted,
      [EditorBrowsable(EditorBrowsableState.Never)] SolutionWideAnalysisStopped,
      [EditorBrowsable(EditorBrowsableState.Never)] SolutionWideAnalysisDone,
      [EditorBrowsable(EditorBrowsableState.Never)] ProjectItemParsed,
      [EditorBrowsable(EditorBrowsableState.Never)] ProjectItemLoaded,
      /// <summary>
      /// Fired by VSCoreSolutionEventSink.ehProjectConfigurationChanged with the host's
      /// ProjectConfigurationChangedEventArgs.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)] ProjectConfigurationChanged,
      DocumentSetText,
      FilesInvalidatedAfterConfigurationChange,
      ZenmeRixLoadedEventFired,
      FeatureAdvising,
      BeforeFeatureAdvise,
      AfterFeatureAdvise,
      /// <summary>
      /// Last member, so keys added after it leave every existing value unchanged.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)] MSPPTQuickFindUpdated,
    }
    #endregion
  }
}
