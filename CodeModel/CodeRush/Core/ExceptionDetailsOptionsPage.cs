using System;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// Shown in place of a page that could not be created: the page's name and the exception.
	/// </summary>
	public class ExceptionDetailsOptionsPage : OptionsPage
	{
		private TextBox _Details;

		public ExceptionDetailsOptionsPage()
		{
			_Details = new TextBox();
			_Details.Multiline = true;
			_Details.ReadOnly = true;
			_Details.ScrollBars = ScrollBars.Both;
			_Details.Dock = DockStyle.Fill;
			Controls.Add(_Details);
		}

		public void SetExceptionDetails(Exception ex, string pageName)
		{
			_Details.Text = pageName + Environment.NewLine + ex;
		}
	}
}
