/*
 * Collects a header text and image, a two-column table of header rows and a list of action links,
 * and GetControls returns them as controls in display order: table, header label, then links.
 * GetControls also gives them all an Arial 9 font and indents the header and links by an image
 * width so their text lines up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DevExpress.CodeRush.Diagnostics;

namespace DevExpress.CodeRush.Core {
  public class ActionLinksWithHeader :IActionControls {
    #region public
    private string _Header;
    private List<ActionLink> _Links;
    private object _TargetObject;
    private Image _HeaderImage;
    private TwoColumnTable _TwoColumnTable;

    public ActionLinksWithHeader(string header)
    : this(header, null, null) {}

    public ActionLinksWithHeader(string header, object targetObject, Image headerImage) {
      _Links = new List<ActionLink>();
      _TwoColumnTable = new TwoColumnTable();
      _Header = header;
      _TargetObject = targetObject;
      _HeaderImage = headerImage;
    }

    public void AddHeaderRow(string leftText, string rightText) {
      HeaderTable.AddRow(leftText, rightText);
    }

    public void AddHeaderRow(ActionHeaderRowInfo row) {
      HeaderTable.AddRow(row);
    }

    public void AddHeaderRow(Control leftControl, Control rightControl) {
      HeaderTable.AddRow(leftControl, rightControl);
    }
    /// <summary>
    /// Null links are ignored rather than stored.
    /// </summary>
    public void AddActionLink(ActionLink link) {
      if (link == null)
        return;
      Links.Add(link);
    }
    #endregion
    #region IActionControls Members
    public object TargetObject {
      get { return _TargetObject; }
      set { _TargetObject = value; }
    }
    public TwoColumnTable HeaderTable {
      get { return _TwoColumnTable; }
    }
    public List<ActionLink> Links {
      get { return _Links; }
    }

    public IEnumerable<Control> GetControls() {
      List<Control> controls = new List<Control>();
      controls.Add(HeaderTable);     
      Font tableFont = new Font("Arial", 9);
      int leftIndent = 0;
      // leftIndent ends as the image width of the last image-bearing label in the table, not the
      // widest one.
      foreach (Control control in HeaderTable.Controls) {
        control.Font = tableFont;
        ZenmeRixLabel label = control as ZenmeRixLabel;
        if (label != null && label.Image != null)
          leftIndent = label.Image.Width;
      }

      {
        ZenmeRixLabel header = new ZenmeRixLabel();
        header.Font = tableFont;
        header.Text = _Header;
        header.Image = _HeaderImage;
        header.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        // A header image raises the indent to at least its own width and leaves the header margin
        // alone, while without one the header is shifted by the table's indent; e.g. a table image
        // 16 wide and a header image 20 wide give links an indent of 20.
        if (_HeaderImage != null)
          leftIndent = Math.Max(_HeaderImage.Width, leftIndent);
        else
          header.Margin = new Padding(leftIndent, 0, 0, 0);
        
        controls.Add(header);

        foreach (ActionLink link in Links) {
          link.Font = tableFont;
          // Links are changed in place on each call, each getting the indent plus 5 pixels of top
          // spacing.
          link.Margin = new Padding(leftIndent, 5, 0, 0);
          controls.Add(link);
        }
        return controls;
      }
    }

    #endregion
  }
}
