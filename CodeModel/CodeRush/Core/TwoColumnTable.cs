/*
 * Lays out header rows in two columns. Every AddRow overload ends in the control overload, which
 * appends one row. Text overloads turn into a pair of ZenmeRixLabel controls, and only the left
 * label gets the row's image.
 */
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// Rows of a left and a right control, sized to their content.
  /// </summary>
  public class TwoColumnTable : TableLayoutPanel {
    public TwoColumnTable() {
      ColumnCount = 2;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
    }

    public void AddRow(string leftText, string rightText) {
      AddRow(new ActionHeaderRowInfo(leftText, rightText));
    }
    public void AddRow(ActionHeaderRowInfo row) {
      ZenmeRixLabel left = new ZenmeRixLabel();
      left.Text = row.LeftSide;
      left.Image = row.LeftImage;
      ZenmeRixLabel right = new ZenmeRixLabel();
      right.Text = row.RighSide;
      AddRow(left, right);
    }
    public void AddRow(Control leftControl, Control rightControl) {
      // The count grows first, so the new row's index is RowCount - 1. On an empty table RowCount
      // goes from 0 to 1, and both controls land in row 0, column 0 and column 1.
      RowCount++;
      Controls.Add(leftControl, 0, RowCount - 1);
      Controls.Add(rightControl, 1, RowCount - 1);
    }
  }
}
