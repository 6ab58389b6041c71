namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// A language the parser reads; IVSSettingsService.GetTabSettings takes one.
	/// </summary>
	public enum ParserLanguageID {
	}
}
