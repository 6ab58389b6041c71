using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The window of the "Options" command: the registered categories on the left and, when it is
  /// opened with the full name of a page whose class is known, that page on the right.
  /// </summary>
  public class OptionsWindow : Form {
    internal OptionsWindow(OptionsServices options, string fullName) {
      Text = "Options";
      Size = new Size(640, 400);
      ListBox categories = new ListBox();
      categories.Dock = DockStyle.Left;
      categories.Width = 200;
      categories.Items.AddRange(options.GetRegisteredCategories());
      OptionsPageType pageType = fullName == null ? null : CodeRush.LoaderEngine.GetOptionsPage(fullName);
      if (pageType != null) {
        Text = "Options - " + fullName;
        categories.SelectedItem = pageType.Category;
        OptionsPage page = pageType.CreateInstance();
        page.Dock = DockStyle.Fill;
        Controls.Add(page);
      }
      // Added last, so it is docked first and the page fills the rest.
      Controls.Add(categories);
    }
  }
}
