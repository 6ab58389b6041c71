using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.Core;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// 	<para>Provides access to an initialized and configured options mechanism.</para>
	/// </summary>
	public sealed class OptionsServices : Service
	{
		#region Constants
		/// <summary>
		/// Storage name and section/key used to persist the list of registered categories.
		/// </summary>
		private const string STR_OptionsServices = "Options Services";
		private const string STR_Registered = "Registered";
		private const string STR_Categories = "Categories";
		#endregion
		#region Fields
		private string _InstallPath = string.Empty;
		private string _SettingsPath = string.Empty;
  /// <summary>
  /// Two views of the same registrations: insertion order for index access and a map keyed by
  /// FullName for lookup. AddOptionsPageType keeps them in step.
  /// </summary>
  private ArrayList _PagesByIndex;
  private Hashtable _PagesByName;
		#endregion

		internal OptionsServices(){}

		/// <summary>
		/// Created lazily, so the collection is usable again after FinalizeService clears it.
		/// </summary>
		private ArrayList PagesByIndex 
		{ 
			get 
			{ 
				if (_PagesByIndex == null) 
					_PagesByIndex = new ArrayList(); 
				return _PagesByIndex; 
			} 
		}
		private Hashtable PagesByName
		{
			get
			{
				if (_PagesByName == null)
					_PagesByName = new Hashtable();
				return _PagesByName;
			}
		}
		private void AddOptionsPageType(OptionsPageType pageType)
		{
			if(pageType == null)
				throw new ArgumentNullException("pageType");
			// Hashtable.Add throws on a duplicate FullName before the list is touched, so the two
			// views never diverge.
			PagesByName.Add(pageType.FullName, pageType);
			PagesByIndex.Add(pageType);
		}
		private bool ContainsPage(string fullName)
		{
			if(fullName == null)
				throw new ArgumentNullException("fullName");
			return PagesByName.ContainsKey(fullName);
		}
		private bool ContainsPage(OptionsPageType pageType)
		{
			if(pageType == null)
				throw new ArgumentNullException("pageType");
			return ContainsPage(pageType.FullName);
		}
		private bool ContainsPage(Type type)
		{
			if(type == null)
				throw new ArgumentNullException("type");
			// Building an OptionsPageType throws unless the type descends from OptionsPage.
			return ContainsPage(new OptionsPageType(type));
		}
		/// <summary>
		/// Expands each backslash-separated category into all of its prefixes, e.g. "A\B\C" adds
		/// "A", "A\B" and "A\B\C"; empty or null categories are skipped, and the result is sorted
		/// with no duplicates.
		/// </summary>
		private string[] CreateRegisteredCategoryList()
		{
			ArrayList registered = new ArrayList();
			for(int i=0; i<PagesByIndex.Count; i++)
			{
				OptionsPageType type = (OptionsPageType) PagesByIndex[i];
				string category = type.Category;
				if(category != null && category.Length > 0)
				{
					string[] categories = category.Split('\\');
					category = categories[0];
					if(!registered.Contains(category))
						registered.Add(category);
					// Each step extends the previous prefix, so parent categories are listed even
					// when no page registers directly under them.
					for(int j=1; j<categories.Length; j++)
					{
						category += '\\' + categories[j];
						if(!registered.Contains(category))
							registered.Add(category);
					}
				}
			}
			string[] registeredCategoryList = new string[registered.Count];
			registered.CopyTo(registeredCategoryList);
			Array.Sort(registeredCategoryList);
			return registeredCategoryList;
		}
		private string[] LoadRegisteredCategoryList()
		{
			using(DecoupledStorage store = GetStorage(STR_OptionsServices))
			{
				// A missing stored list reads as null and yields an empty array.
				string[] registered = store.ReadStrings(STR_Registered, STR_Categories);
				if(registered != null)
				{
					Array.Sort(registered);
					return registered;
				}
			}
			return new string[0];
		}

		private void SaveRegisteredCategoryList()
		{
			using(DecoupledStorage store = GetStorage(STR_OptionsServices))
			{
				store.WriteStrings(STR_Registered, STR_Categories, CreateRegisteredCategoryList());
			}
		}

		protected internal override void InitializeService(InitializeCause cause) {}

		protected internal override void FinalizeService(Core.FinalizeCause cause)
		{
			// The category list is persisted before the collections are dropped; clearing first
			// would save an empty list.
			SaveRegisteredCategoryList();
			_PagesByIndex = null;
			_PagesByName = null;
		}

		/// <summary>
		/// Reloads the options page specified by its Full Name.
		/// </summary>
		/// <param name="fullName">Options page name to reload.</param>
		public void Reload(string fullName)
		{
			if(!ContainsPage(fullName))
				return;
			// The indexer is safe here because the page was just checked to be registered.
			EventNexus.OnOptionsChanged(new OptionsChangedEventArgs(new OptionsPageCollection(new OptionsPageType[] { this[fullName] })));
		}
		/// <summary>
		/// Reloads the options page specified by its Full Name.
		/// </summary>
		/// <param name="fullNames">An array of Options page names to reload.</param>
		public void Reload(string[] fullNames)
		{
			if(fullNames == null)
				throw new ArgumentNullException("fullNames");
			// Unregistered names are dropped silently; the event is raised even when none remain,
			// with an empty collection.
			ArrayList valid = new ArrayList();
			for(int i=0; i<fullNames.Length; i++)
				if(ContainsPage(fullNames[i]))
					valid.Add(fullNames[i]);
			OptionsPageType[] list = new OptionsPageType[valid.Count];
			for (int i = 0; i < valid.Count; i++)
				list[i] = this[(string) valid[i]];
			EventNexus.OnOptionsChanged(new OptionsChangedEventArgs(new OptionsPageCollection(list)));
		}
		/// <summary>
		/// Reloads the options page specified by a <see cref="System.Type"/> of that class.
		/// </summary>
		/// <param name="type">A System.Type of a class that's inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		public void Reload(Type type)
		{
			OptionsPageType pageType = new OptionsPageType(type);
			if(!ContainsPage(pageType))
				return;
			// Passes the freshly built type rather than the registered entry; consumers compare by
			// FullName, so the two match.
			EventNexus.OnOptionsChanged(new OptionsChangedEventArgs(new OptionsPageCollection(new OptionsPageType[] { pageType })));
		}
		/// <summary>
		/// Reloads the options page specified by a <see cref="System.Type"/> of that class.
		/// </summary>
		/// <param name="types">An array of Type objects specifying classes that are inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		public void Reload(Type[] types)
		{
			if(types == null)
				throw new ArgumentNullException("types");
			ArrayList valid = new ArrayList();
			for(int i=0; i<types.Length; i++)
				if(ContainsPage(types[i]))
					valid.Add(new OptionsPageType(types[i]));
			OptionsPageType[] list = new OptionsPageType[valid.Count];
			valid.CopyTo(list);
			EventNexus.OnOptionsChanged(new OptionsChangedEventArgs(new OptionsPageCollection(list)));
		}
		/// <summary>
		/// Reloads all installed options pages in visible OptionsForm
		/// </summary>
		public void ReloadAll()
		{
			// A null page list with reloadAll set makes every Contains check on the collection
			// return true.
			EventNexus.OnOptionsChanged(new OptionsChangedEventArgs(new OptionsPageCollection(null, true)));
		}
		/// <summary>
		/// Obtains a storage object to store options using options page name.
		/// <seealso cref="DecoupledStorage"/>
		/// </summary>
		/// <param name="fullName">Options page name to retain</param>
		/// <returns></returns>
		public DecoupledStorage GetStorage(string fullName)
		{
			return new DecoupledStorage(fullName);
		}
		/// <summary>
		/// Obtains a storage object to store options for a category/page pair.
		/// <seealso cref="DecoupledStorage"/>
		/// </summary>
		/// <param name="category">The category for the options page</param>
		/// <param name="pageName">The name of the options page</param>
		/// <returns></returns>
		public DecoupledStorage GetStorage(string category, string pageName)
		{
			return new DecoupledStorage(category, pageName);
		}
		/// <summary>
		/// Obtains a storage object to store options for a specified options page.
		/// <seealso cref="DecoupledStorage"/>
		/// </summary>
		/// <param name="page">The options page which should use specified storage.</param>
		/// <returns></returns>
		public DecoupledStorage GetStorage(OptionsPage page)
		{
			return new DecoupledStorage(page);
		}

		/// <summary>
		/// Obtains a storage object to store options for the options 
		/// page implemented by a class specified by the passed <see cref="System.Type"/> object.
		/// <seealso cref="DevExpress.CodeRush.Core.DecoupledStorage"/>
		/// <seealso cref="DevExpress.CodeRush.Core.OptionsPage"/>
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		public DecoupledStorage GetStorage(Type page)
		{
			return new DecoupledStorage(page);
		}

		/// <summary>
		/// Returns the element file name which will be used to store
		/// options for a page specified by its <see cref="System.Type"/> object.
		/// </summary>
		/// <param name="page"><see cref="System.Type"/> specifying a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>File name of the element specific to the passed type</returns>
		public string GetStorageFile(Type page)
		{
			// The storage is built only to read the file extension; the file name is the page's
			// full name plus that extension.
			DecoupledStorage store = new DecoupledStorage("Page");
			return GetFullName(page) + store.FileExtension;
		}
		
		/// <summary>
		/// Returns the element file name which will be used to store
		/// options for the specified page.
		/// </summary>
		/// <param name="page">A platform object that represents the options page. Must be inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>File name of the element specific to the passed type</returns>
		public string GetStorageFile(OptionsPage page)
		{
			return GetStorageFile(page.GetType());
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Register(Type pageType)
		{
			// Lookup by full name, so a name-only entry registered earlier is found here too.
			OptionsPageType found = (OptionsPageType)PagesByName[GetFullName(pageType)];
			if (found == null)
			{
				OptionsPageType type = new OptionsPageType(pageType);
				AddOptionsPageType(type);
				CodeRush.LoaderEngine.RegisterOptionsPage(type);
			} else if (found.IsProxy())
			{
				found.SetRealType(pageType);
				CodeRush.LoaderEngine.RegisterOptionsPage(found);
			} else
			{
				DevExpress.CodeRush.Diagnostics.Core.Log.SendWarning("OptionsPage \"{0}\" already registered.", GetFullName(pageType));
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Register(string category, string pageName, UserLevel level, bool supportsQuickSettings)
		{
			// Registers a page by name alone; a second registration under the same full name is
			// logged and ignored instead of throwing.
			OptionsPageType type = new OptionsPageType(category, pageName, level, supportsQuickSettings);
			OptionsPageType found = (OptionsPageType) PagesByName[type.FullName];
			if(found == null)
				AddOptionsPageType(type);
			else
				DevExpress.CodeRush.Diagnostics.Core.Log.SendWarning("OptionsPage \"{0}\" already registered.", type.FullName);
		}
		/// <summary>
		/// Specifies whether an options page of the passed type is already registered within the options server.
		/// </summary>
		/// <param name="pageType"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>true if options page of the passed <see cref="System.Type"/> has been already registered before, or false otherwise.</returns>
		public bool IsRegistered(Type pageType)
		{
			return ContainsPage(pageType);
		}
		/// <summary>
		/// Specifies whether an options page with the passed full name is already registered within the options server.
		/// </summary>
		/// <param name="fullName">A string containing an options page name in format <strong>"Category\\PageName"</strong>.</param>
		/// <returns>true if options page with the passed name has been already registered before, or false otherwise.</returns>
		public bool IsRegistered(string fullName)
		{
			return ContainsPage(fullName);
		}
		/// <summary>
		/// Obtains the names of all the directories containing options pages that are registered with the options server.
		/// </summary>
		/// <returns>An array containing all registered options category names..</returns>
		public string[] GetRegisteredCategories()
		{
			return CreateRegisteredCategoryList();
		}

		/// <summary>
		/// Returns the name of an options page specified by the <see cref="System.Type"/> of the class that implements that options page.
		/// </summary>
		/// <param name="pageType"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>Returns an options page name.</returns>
		public string GetPageName(Type pageType)
		{
			// Each of these helpers builds an OptionsPageType, which calls the type's static name
			// methods and throws for types not derived from OptionsPage.
			OptionsPageType type = new OptionsPageType(pageType);
			return type.PageName;
		}
		/// <summary>
		/// Returns the name of an options page category specified by the <see cref="System.Type"/> of the class that implements that options page.
		/// </summary>
		/// <param name="pageType"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>Returns an options page category name.</returns>
		public string GetCategory(Type pageType)
		{
			OptionsPageType type = new OptionsPageType(pageType);
			return type.Category;
		}


		/// <summary>
		/// Retrieves an <see cref="DevExpress.CodeRush.Core.OptionsPage"/> object that is described by the specified <see cref="System.Type"/>.
		/// </summary>
		/// <param name="pageType"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>Options page object.</returns>
		public OptionsPage GetPage(Type pageType)
		{
			// Creates an instance even for an unregistered type; only GetPage(string) needs the
			// page to be registered.
			OptionsPageType type = new OptionsPageType(pageType);
			return type.CreateInstance();
		}
		/// <summary>
		/// Retrieves an <see cref="DevExpress.CodeRush.Core.OptionsPage"/> object that is described by the specified options file name.
		/// </summary>
		/// <param name="fullName">Unique options file name.</param>
		/// <returns>An <see cref="DevExpress.CodeRush.Core.OptionsPage"/> descendant.</returns>
		public OptionsPage GetPage(string fullName)
		{
			return this[fullName].CreateInstance();
		}
		/// <summary>
		/// Obtains the user level of an options page class specified by the <see cref="System.Type"/> object.
		/// <seealso cref="UserLevel"/>
		/// <seealso cref="UserLevelAttribute"/>
		/// </summary>
		/// <param name="page"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>An <see cref="DevExpress.CodeRush.Core.UserLevel"/> enumeration value specifying the user level of the passed type.</returns>
		public UserLevel GetLevel(Type page)
		{
			OptionsPageType type = new OptionsPageType(page);
			return type.Level;
		}
		/// <summary>
		/// Returns the full name of an options page specified by its <see cref="System.Type"/>.
		/// </summary>
		/// <param name="pageType"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		/// <returns>An options page full name.</returns>
		public string GetFullName(Type pageType)
		{
			OptionsPageType type = new OptionsPageType(pageType);
			return type.FullName;
		}
		/// <summary>
		/// Returns the full name of an options page specified by its instance.
		/// </summary>
		/// <param name="page">Options page</param>
		/// <returns>An options page full name.</returns>
		public string GetFullName(OptionsPage page)
		{
			if(page == null)
				throw new ArgumentNullException("page");
			return GetFullName(page.GetType());
		}
		/// <summary>
		/// Returns a list of the full names of all the options pages registered with the options server.
		/// </summary>
		/// <returns>Returns a list of the full names of all the options pages registered with the options server.</returns>
		public string[] CollectFullNames()
		{
			OptionsPageType[] types = new OptionsPageType[PagesByIndex.Count];
			PagesByIndex.CopyTo(types);
			string[] names = new string[types.Length];
			for (int i = 0; i < types.Length; i++)
				names[i] = types[i].FullName;
			return names;
		}
		/// <summary>
		/// Returns a list of the full names of all the options pages registered with the options server that also have an <see cref="DevExpress.CodeRush.Core.UserLevel"/> value equal to or less than the passed UserLevel value.
		/// </summary>
		/// <param name="level">An <see cref="DevExpress.CodeRush.Core.UserLevel"/> value.</param>
		/// <returns>A list of options file names with an<see cref="DevExpress.CodeRush.Core.UserLevel"/> value equal to or less than the passed UserLevel.</returns>
		public string[] CollectFullNames(UserLevel level)
		{
			OptionsPageType[] types = new OptionsPageType[PagesByIndex.Count];
			PagesByIndex.CopyTo(types);
			ArrayList list = new ArrayList();
			for (int i = 0; i < types.Length; i++)
				if (types[i].Level <= level)
					list.Add(types[i].FullName);
			string[] names = new string[list.Count];
			list.CopyTo(names);
			return names;
		}

		/// <summary>
		/// Shows the user preferences interface.
		/// </summary>
		public void Show()
		{
			CodeRush.Command.Execute("Options");
		}
		/// <summary>
		/// Shows the user preferences interface for the specified type.
		/// </summary>
		/// <param name="pageType"><see cref="System.Type"/> of a class inherited from <see cref="DevExpress.CodeRush.Core.OptionsPage"/>.</param>
		public void Show(Type pageType)
		{
			// Empty names are rejected by Show(string), which logs an error instead of throwing.
			Show(new OptionsPageType(pageType).FullName);
		}
		/// <summary>
		/// Shows the user preferences interface on a specified page. The full options page name is used as the parameter.
		/// </summary>
		/// <param name="fullName">A string containing an options page name in format <strong>"Category\\PageName"</strong>.</param>
		public void Show(string fullName)
		{
            if (CodeRush.StrUtil.IsNullOrEmpty(fullName))
            {
                DevExpress.CodeRush.Diagnostics.Core.Log.SendErrorWithStackTrace("Cannot show options page because 'fullName' is null or empty.");
                return;
            }
			CodeRush.Command.Execute("Options", fullName);
		}
		/// <summary>
		/// Shows the user preferences interface on a page specified by category and a page name.
		/// </summary>
		/// <param name="category">String containing an options page category name.</param>
		/// <param name="pageName">String containing an options page name.</param>
		public void Show(string category, string pageName)
		{
            if (CodeRush.StrUtil.IsNullOrEmpty(pageName))
            {
                DevExpress.CodeRush.Diagnostics.Core.Log.SendErrorWithStackTrace("Cannot show options page because 'pageName' is null or empty.");
                return;
            }
            string fullName;
			// With no category, the page name alone is used as the full name.
			if(CodeRush.StrUtil.IsNullOrEmpty(category))
				fullName = pageName;
			else
				fullName = category + "\\" + pageName;
			Show(fullName);
		}

		/// <summary>
		/// Obtains the number of options pages that are registered with the options server.
		/// </summary>
		public int PageCount 
		{ 
			get { return PagesByIndex.Count; } 
		}
		public ZenmeRixPaths Paths { get { return ZenmeRixPaths.GetInstance(); } }
		/// <summary>
		/// Obsolete. Use CodeRush.Options.Paths.OverridePath.
		/// </summary>
		/// <param name="newSettingsPath">A string containing a new path to lookup options.</param>
		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CodeRush.Options.Paths.OverridePath.", false)]
		public void SetSettingsPath(string newSettingsPath)
		{
			// Throws NullReferenceException on null input; a trailing separator is added so the
			// stored path always ends with one.
			if(!newSettingsPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				newSettingsPath += Path.DirectorySeparatorChar;
			_SettingsPath = newSettingsPath;
		}
		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CodeRush.Options.Paths.InstallPath", false)]
		public string InstallPath { get { return Paths.InstallPath; } }
		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CodeRush.Options.Paths.SettingsInstallPath", false)]
		public string SettingsPath { get { return Paths.SettingsInstallPath; } }
		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Use CodeRush.Options.Paths.RegistryRoot", false)]
		public string CodeRushRegistryPath { get { return Paths.RegistryRoot; } }
		/// <summary>
		/// Specifies a string that represents the Visual Studio registry path for the active VS installation.
		/// </summary>
		public string VisualStudioRegistryPath { get { return CodeRush.ApplicationObject.RegistryRoot; } }
  /// <summary>
  ///   <para>Allows you to access an <see cref="OptionsPageType"/> object (an options page) within the <see cref="DevExpress.CodeRush.Core.OptionsServices"/> collection by its index.</para>
  /// </summary>
  /// <param name="index">An integer index of the <see cref="OptionsPageType"/> object within the <see cref="OptionsServices"/> collection.</param>
  /// <value>
  ///   <para>The <see cref="OptionsPageType"/> object at the specified position within the <see cref="OptionsServices"/> collection.</para>
  /// </value>
  public OptionsPageType this[int index] { get { return (OptionsPageType)PagesByIndex[index]; } }
  /// <summary>
  ///   <para>Allows you to access an <see cref="OptionsPageType"/> object (an options page) within the <see cref="OptionsServices"/> collection by its name.</para>
  /// </summary>
  /// <param name="fullName">A string that represents an <see cref="OptionsPageType.FullName">OptionsPageType.FullName</see> property value.</param>
  /// <value>
  ///   <para>The <see cref="OptionsPageType"/> object registered with the specified <see cref="OptionsPageType.FullName">OptionsPageType.FullName</see> property value.</para>
  /// </value>
  public OptionsPageType this[string fullName]
  {
   get
   {
    // An unknown name throws ArgumentException rather than returning null.
    if (!ContainsPage(fullName))
                    throw new ArgumentException(string.Format("There is no options page registered with the name, \"{0}\"", fullName), "fullName");
    return (OptionsPageType) PagesByName[fullName];
   }
  }
  /// <summary>
  /// The two parts are joined with a backslash, the same way OptionsPageType.FullName is built, so
  /// both produce the same key.
  /// </summary>
  public OptionsPageType this[string category, string pageName] { get { return this[category + "\\" + pageName]; } }
		/// <summary>
		/// Returns the name of the options plug-in.
		/// </summary>
		protected internal override string Name { get { return "Options"; } }

	}
}
