/*
 * Version comparisons, tab settings and an XML tag name supplied by the Visual Studio host.
 */
using System.ComponentModel;
using DevExpress.ZenmeRix.Common;

namespace DevExpress.CodeRush.StructuralParser {
	public interface IVSSettingsService {
		bool VersionAtLeast(VisualStudioVersion version);
		bool VersionAtMost(VisualStudioVersion version);
		bool VersionLessThan(VisualStudioVersion version);
		bool VersionGreaterThan(VisualStudioVersion version);
		string GetXMLTagName();
		ITabSettings GetTabSettings(ParserLanguageID language);
		/// <summary>
		/// GetVersion is hidden from IntelliSense in other assemblies, which leaves the four
		/// comparison methods as the visible way to test the version.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		VisualStudioVersion GetVersion();
	}
}
