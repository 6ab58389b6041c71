/*
 * Draws an action as a hyperlink-like label and turns pointer and click input into preview and
 * execute notifications. OnMouseMove and OnMouseLeave set Selected, whose setter, on each real
 * change, raises ShowPreview or HidePreview and repaints, while OnPaint picks the colour and
 * underline from Selected. A click goes to ExecuteAction, which hides a shown preview before
 * raising Execute. Exceptions from subscribers are logged rather than passed on, and the target
 * object lives in the control's Tag.
 */
using System;
using System.Collections.Generic;
using DevExpress.ZenmeRix.Controls.XtraEditors;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.CodeRush.Diagnostics;

namespace DevExpress.CodeRush.Core {
  public class ActionLink : LabelControl {
    Color _SelectedForeColor;
    Color _LinkColor;
    bool _Selected;
    EventHandler _OnShowPreview;
    EventHandler _OnHidePreview;
    EventHandler _eventExecute;
    
    

    #region Init
    public ActionLink(string description):
      this(null, description) {
    }
    /// <summary>
    /// TargetObject writes base.Tag, so anything else that sets Tag replaces the target.
    /// </summary>
    public ActionLink(object targetObject, string description)
      : base() {
      TargetObject = targetObject;
      Text = description;
      SetDefaultValues();
    }

    void SetDefaultValues() {
      AutoSize = true;
      Padding = new Padding(0, 0, 0, 1);
      Margin = new Padding(3);
      Appearance.ImageAlign = ContentAlignment.TopLeft;
      ImageAlignToText = DevExpress.ZenmeRix.Controls.XtraEditors.ImageAlignToText.LeftTop;
      AutoSizeMode = DevExpress.ZenmeRix.Controls.XtraEditors.LabelAutoSizeMode.Horizontal;
      // OnPaint uses _LinkColor while not selected and _SelectedForeColor while selected.
      _LinkColor = Color.FromArgb(131, 133, 235);
      _SelectedForeColor = Color.FromArgb(55, 55, 241);
      Font = new Font("Arial", 9);
    }
    #endregion
    #region Paint & events
    /// <summary>
    /// ForeColor is overwritten from Selected on every paint, so setting it directly lasts only
    /// until the next repaint.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      ForeColor = Selected ? SelectedForeColor : LinkColor;
      base.OnPaint(e);
      using (Pen pen = new Pen(ForeColor)) {
        int left = base.ViewInfo.TextRect.Left;
        // The underline sits two pixels above the text rectangle's bottom, and a selected link
        // adds a second line at the bottom itself, e.g. a Bottom of 20 gives lines at 18 and 20.
        int bottom = base.ViewInfo.TextRect.Bottom - 2;
        int right = base.ViewInfo.TextRect.Right;
        e.Graphics.DrawLine(pen, left, bottom, right, bottom);
        if (Selected) {
          e.Graphics.DrawLine(pen, left, bottom + 2, right, bottom + 2);
        }
      }
    }

    protected override void OnMouseLeave(EventArgs e) {
      Selected = false;
      base.OnMouseLeave(e);
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      // Only the text rectangle counts as being over the link, not the whole control; the Selected
      // setter ignores repeats, so moving within the text raises ShowPreview once.
      Selected = base.ViewInfo.TextRect.Contains(e.Location);
      base.OnMouseMove(e);
    }
    #endregion
    /// <summary>
    /// base.OnClick is not called, so the control's Click event is not raised from here; Execute is
    /// the event that reports clicks.
    /// </summary>
    protected override void OnClick(EventArgs e) {
      ExecuteAction();
    }

    #region Action controlling
    /// <summary>
    /// A throwing handler is logged and swallowed, and handlers after it in the same invocation
    /// list are not called for that raise.
    /// </summary>
    public virtual void ShowActionPreview() {
      Cursor = Cursors.Hand;
      if (_OnShowPreview != null)
        try {
          _OnShowPreview(this, EventArgs.Empty);
        } catch (Exception exp) {
          Log.SendException(exp);
        }
    }

    public virtual void HideActionPreview() {
      Cursor = Cursors.Default;
      if (_OnHidePreview != null)
        try {
          _OnHidePreview(this, EventArgs.Empty);
        } catch (Exception exp) {
          Log.SendException(exp);
        }
    }

    public virtual void ExecuteAction() {
      // Selected stays true after this hide, so leaving the control later sets it false and raises
      // HidePreview a second time.
      if (Selected) HideActionPreview();
      if (_eventExecute != null) {
        try {
          _eventExecute(this, EventArgs.Empty);
        } catch (Exception ex) {
          Log.SendException(ex);
        }
      }
    }
    #endregion
    #region public properties
    public string Description {
      get { return Text; }
    }

    public object TargetObject {
      get { return base.Tag; }
      set { base.Tag = value; }
    }


    public Color SelectedForeColor {
      get { return _SelectedForeColor; }
      set { _SelectedForeColor = value; }
    }

    public Color LinkColor {
      get { return _LinkColor; }
      set { _LinkColor = value; }
    }

    public string ToolTipText {
      get { return ToolTip; }
      set { ToolTip = value; }
    }


    /// <summary>
    /// Preview events and Invalidate run only when the value changes, so assigning the current
    /// value does nothing.
    /// </summary>
    public bool Selected {
      get { return _Selected; }
      set {
        if (_Selected == value) return;
        _Selected = value;
        if (_Selected)
          ShowActionPreview();
        else
          HideActionPreview();
        Invalidate();
      }
    }

    /// <summary>
    /// Hides the inherited Image and stores into Appearance.Image, whose top-left alignment
    /// SetDefaultValues sets.
    /// </summary>
    public new Image Image {
      get { return Appearance.Image; }
      set { Appearance.Image = value; }
    }
    #endregion
    #region Events
    /// <summary>
    /// Lock-free subscription: combine the handler into a snapshot of the field and publish it with
    /// CompareExchange only if the field still holds that snapshot, otherwise retry with the value
    /// found, so concurrent adds or removes are not lost.
    /// </summary>
    public event EventHandler HidePreview {
      add {
        EventHandler eventHidePreviewCopy;
        EventHandler eventHidePreviewOriginal = _OnHidePreview;
        do {
          eventHidePreviewCopy = eventHidePreviewOriginal;
          EventHandler eventHidePreviewNew = (EventHandler)Delegate.Combine(eventHidePreviewCopy, value);
          // CompareExchange returns the value it saw; if that equals the snapshot, the swap took
          // effect and the loop ends.
          eventHidePreviewOriginal = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _OnHidePreview, eventHidePreviewNew, eventHidePreviewCopy);
        } while (eventHidePreviewOriginal != eventHidePreviewCopy);
      }
      remove {
        EventHandler eventHidePreviewCopy;
        EventHandler eventHidePreviewOriginal = _OnHidePreview;
        do {
          eventHidePreviewCopy = eventHidePreviewOriginal;
          EventHandler eventHidePreviewNew = (EventHandler)Delegate.Remove(eventHidePreviewCopy, value);
          eventHidePreviewOriginal = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _OnHidePreview, eventHidePreviewNew, eventHidePreviewCopy);
        } while (eventHidePreviewOriginal != eventHidePreviewCopy);
      }
    }

    /// <summary>
    /// Same compare-exchange loop as HidePreview, over the ShowPreview handler field.
    /// </summary>
    public event EventHandler ShowPreview {
      add {
        EventHandler eventShowPreviewCopy;
        EventHandler eventShowPreviewOriginal = _OnShowPreview;
        do {
          eventShowPreviewCopy = eventShowPreviewOriginal;
          EventHandler eventShowPreviewNew = (EventHandler)Delegate.Combine(eventShowPreviewCopy, value);
          eventShowPreviewOriginal = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _OnShowPreview, eventShowPreviewNew, eventShowPreviewCopy);
        } while (eventShowPreviewOriginal != eventShowPreviewCopy);
      }
      remove {
        EventHandler eventShowPreviewCopy;
        EventHandler eventShowPreviewOriginal = _OnShowPreview;
        do {
          eventShowPreviewCopy = eventShowPreviewOriginal;
          EventHandler eventShowPreviewNew = (EventHandler)Delegate.Remove(eventShowPreviewCopy, value);
          eventShowPreviewOriginal = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _OnShowPreview, eventShowPreviewNew, eventShowPreviewCopy);
        } while (eventShowPreviewOriginal != eventShowPreviewCopy);
      }
    }

    /// <summary>
    /// Same compare-exchange loop, over the handler list that ExecuteAction raises.
    /// </summary>
    public event EventHandler Execute {
      add {
        EventHandler eventExecuteCopy;
        EventHandler eventExecuteOriginal = _eventExecute;
        do {
          eventExecuteCopy = eventExecuteOriginal;
          EventHandler eventExecuteNew = (EventHandler)Delegate.Combine(eventExecuteCopy, value);
          eventExecuteOriginal = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _eventExecute, eventExecuteNew, eventExecuteCopy);
        } while (eventExecuteOriginal != eventExecuteCopy);
      }
      remove {
        EventHandler eventExecuteCopy;
        EventHandler eventExecuteOriginal = _eventExecute;
        do {
          eventExecuteCopy = eventExecuteOriginal;
          EventHandler eventExecuteNew = (EventHandler)Delegate.Remove(eventExecuteCopy, value);
          eventExecuteOriginal = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _eventExecute, eventExecuteNew, eventExecuteCopy);
        } while (eventExecuteOriginal != eventExecuteCopy);
      }
    }
    #endregion
  }
}
