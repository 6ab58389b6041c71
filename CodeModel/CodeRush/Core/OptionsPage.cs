using System;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// Base of the plug-in's options pages. Each page class has static GetCategory() and
	/// GetPageName() methods, which OptionsPageType reads.
	/// </summary>
	public class OptionsPage : UserControl
	{
	}

	/// <summary>
	/// Marks a page that offers quick settings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class QuickSettingsSupportedAttribute : Attribute
	{
	}
}
