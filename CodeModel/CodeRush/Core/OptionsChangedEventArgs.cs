using System;
using System.Collections;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// Provides data for the <see cref="DevExpress.CodeRush.Core.EventNexus.OptionsChanged"/> event.
	/// <seealso cref="DevExpress.CodeRush.Core.EventNexus.OptionsChanged"/>
	/// </summary>
	public class OptionsChangedEventArgs : EventArgs
	{
		private OptionsPageCollection _OptionsPages;
		/// <summary>
		/// The collection is required; a reload of all pages is signalled by the collection's
		/// ReloadAll flag, not by a null argument.
		/// </summary>
		internal OptionsChangedEventArgs(OptionsPageCollection optionsPages)
		{
			if(optionsPages == null)
				throw new ArgumentNullException("optionsPages");
			_OptionsPages = optionsPages;
		}
		/// <summary>
		/// Obtains the options page types that were reload.
		/// <seealso cref="DevExpress.CodeRush.Core.OptionsPageCollection"/>
		/// <seealso cref="DevExpress.CodeRush.Core.OptionsPageType"/>
		/// </summary>
		public OptionsPageCollection OptionsPages { get { return _OptionsPages; } }
	}
	/// <summary>
	/// Represents a collection of <see cref="DevExpress.CodeRush.Core.OptionsPageType"/> objects.
	/// <seealso cref="DevExpress.CodeRush.Core.OptionsPageType"/>
	/// </summary>
	public sealed class OptionsPageCollection : ReadOnlyCollectionBase
	{
		/// <summary>
		/// When set, every Contains overload returns true whatever the list holds, since the list
		/// may be empty.
		/// </summary>
		private bool _ReloadAll;
		internal OptionsPageCollection(OptionsPageType[] pages) : this(pages, false) { }
		internal OptionsPageCollection(OptionsPageType[] pages, bool reloadAll)
			: base()
		{
			// A null page array gives an empty list; ReloadAll uses this.
			if (pages != null)
				InnerList.AddRange(pages);
			_ReloadAll = reloadAll;
		}
		/// <summary>
		/// Specifies whether an options page of the type specified by the <see cref="System.Type"/> is in the collection.
		/// </summary>
		/// <param name="type"><see cref="System.Type"/> of the class of the options page that implements the <see cref="DevExpress.CodeRush.Core.OptionsPage"/> platform class.</param>
		/// <returns>True if an options page of the specified type is in the collection and false otherwise.</returns>
		public bool Contains(Type type)
		{
			if(type == null)
				throw new ArgumentNullException("type");
			// The argument is null-checked before the ReloadAll shortcut, so a null type throws
			// even when every page is being reloaded.
			if(ReloadAll)
				return true;
			// Comparison is by full name, so any OptionsPageType for the same page matches, even a
			// different instance.
			string fullName = new OptionsPageType(type).FullName;
			for(int i=0; i<Count; i++)
				if(this[i].FullName == fullName)
					return true;
			return false;
		}
		/// <summary>
		/// Specifies whether an options page with the specifed full name is in the collection.
		/// </summary>
		/// <param name="fullName">Options page name in format <strong>"Category\\PageName"</strong>.</param>
		/// <returns>True if an options page with the specified full name is in the collection and false otherwise.</returns>
		public bool Contains(string fullName)
		{
			if(fullName == null)
				throw new ArgumentNullException("fullName");
			// Null is still rejected when ReloadAll is set; the name is matched with exact,
			// case-sensitive string equality.
			if(ReloadAll)
				return true;
			for (int i = 0; i < Count; i++)
				if (this[i].FullName == fullName)
					return true;
			return false;
		}
		/// <summary>
		/// Specifies whether an options page specified by the <see cref="DevExpress.CodeRush.Core.OptionsPageType"/> exists in the collection.
		/// </summary>
		/// <param name="type">An <see cref="DevExpress.CodeRush.Core.OptionsPageType"/> object.</param>
		/// <returns>True if an options page of the specified type is in the collection and false otherwise.</returns>
		public bool Contains(OptionsPageType type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			if(ReloadAll)
				return true;
			string fullName = type.FullName;
			for(int i=0; i<Count; i++)
				if(this[i].FullName == fullName)
					return true;
			return false;
		}
		/// <summary>
		/// Copies the collection with the elements.
		/// </summary>
		/// <param name="array">Target array of the <see cref="DevExpress.CodeRush.Core.OptionsPageType"/> objects.</param>
		/// <param name="index">An index of the first copied element in the destination array.</param>
		public void CopyTo(OptionsPageType[] array, int index)
		{
			InnerList.CopyTo(array, index);
		}
		/// <summary>
		/// Obtains the array of the all of the collection elements.
		/// </summary>
		/// <returns>Array of the <see cref="DevExpress.CodeRush.Core.OptionsPageType"/> objects.</returns>
		public OptionsPageType[] ToArray()
		{
			// With ReloadAll and no listed pages this returns an empty array, not every registered
			// page.
			OptionsPageType[] pages = new OptionsPageType[Count];
			CopyTo(pages, 0);
			return pages;
		}
		/// <summary>
		/// Obtains the value specifying whether all the options pages were reloaded.
		/// </summary>
		public bool ReloadAll { get { return _ReloadAll; } }
		/// <summary>
		/// Indexer of the options pages.
		/// </summary>
		public OptionsPageType this[int index] { get { return (OptionsPageType)InnerList[index]; } }
	}   
}
