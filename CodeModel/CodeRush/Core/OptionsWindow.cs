using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The window of the "Options" command: the registered categories on the left and, when it is
  /// opened with the full name of a page whose class is known, that page on the right. While it is
  /// open, reloading that page (OptionsServices.Reload*) replaces it with a new instance.
  /// </summary>
  public class OptionsWindow : Form {
    readonly OptionsPageType _PageType;
    OptionsPage _Page;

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
        _PageType = pageType;
        ShowPage();
        EventNexus.OptionsChanged += OnOptionsChanged;
      }
      // Added last, so it is docked first and the page fills the rest.
      Controls.Add(categories);
    }

    void ShowPage() {
      _Page = _PageType.CreateInstance();
      _Page.Dock = DockStyle.Fill;
      Controls.Add(_Page);
      // First in the z-order, so it is docked last, after the category list.
      _Page.BringToFront();
    }

    void OnOptionsChanged(OptionsChangedEventArgs ea) {
      if (!ea.OptionsPages.Contains(_PageType))
        return;
      _Page.Dispose();
      ShowPage();
    }

    protected override void Dispose(bool disposing) {
      EventNexus.OptionsChanged -= OnOptionsChanged;
      base.Dispose(disposing);
    }
  }
}
