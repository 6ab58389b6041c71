/*
 * Merges namespaces with the same name, gathered from separate source files, into one element that
 * exposes their combined types and nested namespaces. AddNamespace is the entry point: it appends
 * the incoming namespace's types and folds its nested namespaces in by name. A name clash is
 * wrapped in a new alias element, so merging recurses through every level. Visitors and child
 * enumeration see nothing; the content is reachable only through the INamespaceElement Namespaces
 * and Types properties.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.SyntaxParser;
using DevExpress.CodeRush.StructuralParser;
using System.ComponentModel;
using System.IO;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Collects similar namespaces from many source files.
	/// </summary>
	[Serializable]
	internal class LiteAliasNamespaceElement : LiteSolidElement, INamespaceElement
	{
		private string _Name;

		/// <summary>
		/// Both collections are created on first access through the private properties below, so
		/// those properties never return null.
		/// </summary>
		private LiteNamespaceElementCollection _Namespaces;
		private LiteTypeElementCollection _Types;

		public LiteAliasNamespaceElement()
		{
		}
		public LiteAliasNamespaceElement(string name)
		{
			_Name = name;
		}
		private LiteNamespaceElementCollection Namespaces
		{
			get
			{
				if (_Namespaces == null)
					_Namespaces = new LiteNamespaceElementCollection();
				return _Namespaces;
			}
		}
		private LiteTypeElementCollection Types
		{
			get
			{
				if (_Types == null)
					_Types = new LiteTypeElementCollection();
				return _Types;
			}
		}
		/// <summary>
		/// Linear search by exact, case-sensitive name; returns the first match or null.
		/// </summary>
		private INamespaceElement GetExistingNamespace(string name)
		{
			foreach (INamespaceElement ns in Namespaces)
				if (ns != null && ns.Name == name)
					return ns;
			return null;
		}
		private void AddNamespaces(INamespaceElementCollection namespaces)
		{
			if (namespaces == null)
				return;

			foreach (INamespaceElement ns in namespaces)
			{
				if (ns == null)
					continue;

				string key = ns.Name;
				INamespaceElement existingNamespace = GetExistingNamespace(key);
				if (existingNamespace == null)
					Namespaces.Add(ns);
				else
				{
					// Example: the first "A" is added as is. A second "A" causes the first to be
					// removed and replaced by a new alias "A" holding both. A third "A" is merged
					// straight into that alias. Nested namespaces with the same name merge the
					// same way, because AddNamespace calls back into AddNamespaces.
					if (existingNamespace is LiteAliasNamespaceElement)
						((LiteAliasNamespaceElement)existingNamespace).AddNamespace(ns);
					else
					{
						Namespaces.Remove(existingNamespace);
						LiteAliasNamespaceElement aliasNamespace = new LiteAliasNamespaceElement(key);
						aliasNamespace.AddNamespace(existingNamespace);
						aliasNamespace.AddNamespace(ns);
						Namespaces.Add(aliasNamespace);
					}
				}
			}
		}
		private void AddTypes(ITypeElementCollection types)
		{
			if (types == null)
				return;
			// Types are appended with no duplicate check, so a type present in two merged
			// namespaces is listed twice.
			Types.AddRange(types);
		}
		/// <summary>
		/// Merged types and namespaces are not visited or reported as children, and ReplaceChild
		/// has nothing to replace.
		/// </summary>
		protected override void Accept(IElementVisitor visitor)
		{
		}
		protected override IEnumerable<IElement> GetAllChildren()
		{
			return EmptyLiteElements.EmptyIElementCollection;
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement)
		{
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options)
		{
			if (source == null)
				return;

			base.CloneDataFrom(source, options);
			// Name and collections are copied only from another alias element; any other source
			// contributes just its base data.
			if (!(source is LiteAliasNamespaceElement))
				return;

			LiteAliasNamespaceElement sourceAliasNamespace = (LiteAliasNamespaceElement)source;
			_Name = sourceAliasNamespace._Name;
			if (sourceAliasNamespace.Types != null)
				_Types = sourceAliasNamespace.Types.DeepClone(options) as LiteTypeElementCollection;
			if (sourceAliasNamespace._Namespaces != null)
				_Namespaces = sourceAliasNamespace._Namespaces.DeepClone(options) as LiteNamespaceElementCollection;
		}
		/// <summary>
		/// The merged types and namespaces are written after the name; like a type's members, they
		/// must be lite elements.
		/// </summary>
		public override void WriteData(BinaryWriter writer)
		{
			base.WriteData(writer);
			// ReadData reads a count then the elements, types first and namespaces second, so the
			// two methods must change together.
			writer.Write(Types.Count);
			foreach (ITypeElement type in Types)
				Write(writer, (LiteElement)type);
			writer.Write(Namespaces.Count);
			foreach (INamespaceElement ns in Namespaces)
				Write(writer, (LiteElement)ns);
		}
		public override void ReadData(BinaryReader reader)
		{
			base.ReadData(reader);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				Types.Add((ITypeElement)Read(reader, FirstSourceFile));
			count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				Namespaces.Add((INamespaceElement)Read(reader, FirstSourceFile));
		}
		public void AddNamespace(INamespaceElement aNamespace)
		{
			if (aNamespace == null)
				return;
			AddTypes(aNamespace.Types);
			AddNamespaces(aNamespace.Namespaces);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options)
		{
			LiteAliasNamespaceElement result = new LiteAliasNamespaceElement();
			result.CloneDataFrom(this, options);
			return result;
		}
		#region INamespaceElement members
		INamespaceElementCollection INamespaceElement.Namespaces
		{
			get
			{
				return Namespaces;
			}
		}
		ITypeElementCollection INamespaceElement.Types
		{
			get
			{
				return Types;
			}
		}

		#endregion

		public override string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}
		/// <summary>
		/// The name under the enclosing namespace's full name; a top-level namespace gives its own name.
		/// </summary>
		public string FullName
		{
			get
			{
				// Example: an alias "IO" under a parent whose FullName is "System" gives
				// "System.IO"; with no such parent, or one whose FullName is empty, it gives "IO".
				INamespaceElement parent = GetParent(LanguageElementType.AliasNamespace) as INamespaceElement;
				return parent != null && !string.IsNullOrEmpty(parent.FullName) ? parent.FullName + "." + Name : Name;
			}
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AliasNamespace; } }
		public override int ImageIndex { get { return (int)ImageListOneIndexes.Namespace; } }
	}
}
