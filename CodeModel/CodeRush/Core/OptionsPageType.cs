/*
 * Describes one options page by category, page name, user level and quick-settings support, and
 * serves as a load-on-demand entry keyed by its full name. The values come either from an
 * OptionsPage subclass, read by reflection, or straight from constructor arguments with no type
 * involved. CreateInstance builds the page from the base's RealType.
 */
using System;
using System.IO;

namespace DevExpress.CodeRush.Core
{
	public class OptionsPageType : LoadOnDemandType
	{
		private const string STR_CategoryMethod = "GetCategory";
		private const string STR_PageNameMethod = "GetPageName";
		private string _Category;
		private string _PageName;
		private UserLevel _Level;
		private OptionsPage _Page;
		private bool _SupportsQuickSettings;

		public OptionsPageType(Type type) : base(type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if (!type.IsSubclassOf(typeof(OptionsPage)))
				throw new ArgumentException(string.Format("parameter, \"type\" must descend from \"{0}\"", typeof(OptionsPage).FullName), "type");
			// Category and page name come from the static methods named by the constants above,
			// invoked on the page type itself.
			_Category = (string) CallStaticMethod(type, STR_CategoryMethod);
			_PageName = (string) CallStaticMethod(type, STR_PageNameMethod); 
			object[] quickSetting = type.GetCustomAttributes(typeof(QuickSettingsSupportedAttribute), true);
			if (quickSetting != null && quickSetting.Length > 0)
				_SupportsQuickSettings = true;
			// Passing true also finds attributes inherited from base classes; with none, the level
			// defaults to NewUser.
			object[] attributes = type.GetCustomAttributes(typeof(UserLevelAttribute), true);
			if (attributes.Length > 0)
				_Level = ((UserLevelAttribute) attributes[0]).Level;
			else
				_Level = UserLevel.NewUser;
		}

		public OptionsPageType(string category, string pageName, UserLevel level) : this(category, pageName, level, false)
		{
		}
		/// <summary>
		/// No type is given here, so no reflection, subclass check or attribute lookup runs.
		/// </summary>
		public OptionsPageType(string category, string pageName, UserLevel level, bool supportsQuickSettings) 
		{
			_Category = category;
			_PageName = pageName;
			_Level = level;
			_SupportsQuickSettings = supportsQuickSettings;
		}
		
		public OptionsPage CreateInstance()
		{
			try {
				// The new page is also kept in _Page; if construction throws, an
				// ExceptionDetailsOptionsPage carrying the exception and FullName is returned
				// instead.
				_Page = (OptionsPage) Activator.CreateInstance(RealType);
				return _Page;
			} catch(Exception ex) {
				DevExpress.CodeRush.Diagnostics.Core.Log.SendException("Exception occurred creating OptionsPage.", ex);
				ExceptionDetailsOptionsPage exceptionPage = new ExceptionDetailsOptionsPage();
				exceptionPage.SetExceptionDetails(ex, FullName);
				return exceptionPage;
			}
		}
		public DecoupledStorage GetStorage()
		{
			return new DecoupledStorage(RealType);
		}

		public string Category { get { return _Category; } }
		public string PageName { get { return _PageName; } }
		/// <summary>
		/// Category and page name joined with a backslash, e.g. "Editor" and "Fonts" give
		/// "Editor\Fonts"; this is the registry key and UniqueID.
		/// </summary>
		public string FullName { get { return Category + "\\" + PageName; } }
		public UserLevel Level { get { return _Level; } }
		public bool SupportsQuickSettings { get { return _SupportsQuickSettings; } }

		protected override string ClassName { get { return ""; } }
		protected override Common.DemandType DemandType { get { return Common.DemandType.CoreBound; } }
		/// <summary>
		/// Pages with equal category and page name share this ID, e.g. both "Editor" and "Fonts"
		/// map to "Editor\Fonts".
		/// </summary>
		protected override string UniqueID { get { return FullName; } }
	}
}
