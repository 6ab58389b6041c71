namespace DevExpress.ZenmeRix.Common {
	/// <summary>
	/// The host editor's tab and indent settings for one language.
	/// </summary>
	public interface ITabSettings {
	}
}
