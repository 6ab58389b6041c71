using System;
using DevExpress.ZenmeRix.Common;
using EnvDTE;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// Answers version questions from the version the host reports ("17.0" is 17). The editor
	/// settings are not read yet: GetXMLTagName and GetTabSettings throw NotImplementedException.
	/// </summary>
	public class VSSettingsService : IVSSettingsService {
		readonly DTE _Host;

		public VSSettingsService(DTE host) {
			_Host = host;
		}

		public VisualStudioVersion GetVersion() {
			return (VisualStudioVersion)new Version(_Host.Version).Major;
		}
		public bool VersionAtLeast(VisualStudioVersion version) {
			return GetVersion() >= version;
		}
		public bool VersionAtMost(VisualStudioVersion version) {
			return GetVersion() <= version;
		}
		public bool VersionLessThan(VisualStudioVersion version) {
			return GetVersion() < version;
		}
		public bool VersionGreaterThan(VisualStudioVersion version) {
			return GetVersion() > version;
		}
		public string GetXMLTagName() {
			throw new NotImplementedException();
		}
		public ITabSettings GetTabSettings(ParserLanguageID language) {
			throw new NotImplementedException();
		}
	}
}
