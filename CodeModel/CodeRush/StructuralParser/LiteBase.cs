/*
 * Stores parsed declarations as compact lite elements that can be copied deeply and written to or
 * read from a binary stream. A one-byte tag from a class-to-tag table identifies each element's
 * class; Write emits the tag and then WriteData, and Read turns the tag back into a class, creates
 * an instance, gives it the source file and lets ReadData refill it. WriteData, ReadData and
 * CloneDataFrom are chained base-first through the hierarchy, so each subclass's fields follow its
 * base's fields, and every ReadData must consume exactly what the matching WriteData produced.
 * Children are attached through Add methods that also set their parent, which is how clones and
 * read elements get their tree links.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// Base of the compact (lite) elements kept in the cache: ranges, fake flag, source file and
	/// parent, plus cloning and binary serialisation. Each element is written as its LiteElementType
	/// tag followed by its data.
	/// </summary>
	[Serializable]
	internal abstract class LiteElement : IElement {
		/// <summary>
		/// Every lite class that Write may meet must appear here; looking up an unlisted class
		/// throws KeyNotFoundException, and each tag is written as one byte.
		/// </summary>
		static readonly Dictionary<Type, LiteElementType> _Tags = new Dictionary<Type, LiteElementType> {
			{ typeof(LiteAliasNamespaceElement), LiteElementType.NamespaceElement },
			{ typeof(LiteAnonymousMethodExpression), LiteElementType.AnonymousMethodExpression },
			{ typeof(LiteAnonymousConstructorExpression), LiteElementType.AnonymousConstructorExpression },
			{ typeof(LiteAwaitExpression), LiteElementType.AwaitExpression },
			{ typeof(LiteEmptyArgumentExpression), LiteElementType.EmptyArgumentExpression },
			{ typeof(LiteThisReferenceExpression), LiteElementType.ThisReferenceExpression },
			{ typeof(LiteMyClassExpression), LiteElementType.MyClassExpression },
			{ typeof(LiteTypeReferenceExpression), LiteElementType.SimpleTypeReferenceExpression },
			{ typeof(LiteParenthesizedTypeReferenceExpression), LiteElementType.ParenthesizedTypeReferenceExpression },
			{ typeof(LiteClassElement), LiteElementType.ClassElement },
			{ typeof(LiteRefClassElement), LiteElementType.RefClassElement },
			{ typeof(LiteValueClassElement), LiteElementType.ValueClassElement },
			{ typeof(LiteUnionElement), LiteElementType.UnionElement },
			{ typeof(LiteStructElement), LiteElementType.StructElement },
			{ typeof(LiteRefStructElement), LiteElementType.RefStructElement },
			{ typeof(LiteValueStructElement), LiteElementType.ValueStructElement },
			{ typeof(LiteTypeParameterElement), LiteElementType.TypeParameterElement },
			{ typeof(LiteActivatedTypeParameterElement), LiteElementType.ActivatedTypeParameterElement },
			{ typeof(LiteClassTypeParameterConstraintElement), LiteElementType.ClassTypeParameterConstraintElement },
			{ typeof(LiteNamedTypeParameterConstraintElement), LiteElementType.NamedTypeParameterConstraintElement },
			{ typeof(LiteNewTypeParameterConstraintElement), LiteElementType.NewTypeParameterConstraintElement },
			{ typeof(LiteStructTypeParameterConstraintElement), LiteElementType.StructTypeParameterConstraintElement }
		};
		/// <summary>
		/// The reverse table is built once, when the class is first used; a tag listed twice would
		/// make Add throw during type initialization, so each tag may appear only once.
		/// </summary>
		static readonly Dictionary<LiteElementType, Type> _Types = new Dictionary<LiteElementType, Type>();
		static LiteElement() {
			foreach (KeyValuePair<Type, LiteElementType> pair in _Tags)
				_Types.Add(pair.Value, pair.Key);
		}

		/// <summary>
		/// The parent is never serialised or cloned; it is set only when an element is attached to
		/// another through SetParent or an Add method.
		/// </summary>
		LiteElement _Parent;
		/// <summary>
		/// The file is not written either; Read assigns the file passed to it, and a clone shares
		/// the source's file.
		/// </summary>
		SourceFile _File;
		TextRange _Range;
		SourceRange _NameRange;
		bool _IsFake;

		/// <summary>
		/// Only this side of the link is set; callers also keep the child in the parent's own list.
		/// </summary>
		public void SetParent(LiteElement parent) {
			_Parent = parent;
		}
		public void SetRange(TextRange range, SourceRange nameRange) {
			_Range = range;
			_NameRange = nameRange;
		}
		#region Clone
		/// <summary>
		/// A fresh instance of the same class filled through CloneDataFrom.
		/// </summary>
		public virtual LiteElement Clone(ElementCloneOptions options) {
			// Passing true lets Activator use a non-public parameterless constructor, so every
			// subclass needs one; the fields are then filled by the CloneDataFrom chain.
			LiteElement result = (LiteElement)Activator.CreateInstance(GetType(), true);
			result.CloneDataFrom(this, options);
			return result;
		}
		/// <summary>
		/// A lite element is cloned; any other element is shared.
		/// </summary>
		internal static T CloneIfLite<T>(T element, ElementCloneOptions options) where T : class {
			// A null element gives null; a non-lite element is returned as the same reference, so
			// it ends up shared by the original and the clone.
			LiteElement lite = element as LiteElement;
			return (lite != null) ? lite.Clone(options) as T : element;
		}
		/// <summary>
		/// A lite child gets this element as its parent; any other child keeps its own.
		/// </summary>
		protected void AdoptIfLite(object child) {
			// Null and non-lite children are ignored, which lets the Add methods accept any
			// IElement without checks of their own.
			LiteElement lite = child as LiteElement;
			if (lite != null)
				lite.SetParent(this);
		}
		/// <summary>
		/// The parent is deliberately not copied: the clone is unattached until the element cloning
		/// its parent adds it, and a null source leaves the default values.
		/// </summary>
		protected virtual void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			_File = source._File;
			_Range = source._Range;
			_NameRange = source._NameRange;
			_IsFake = source._IsFake;
		}
		#endregion
		#region Serialization
		/// <summary>
		/// Layout: range start, range end, name start and name end, each as a line then an offset
		/// written as Int32 (32 bytes in all), followed by the fake flag as one byte; a range
		/// (3,1)-(5,2) goes out as 3, 1, 5, 2.
		/// </summary>
		public virtual void WriteData(BinaryWriter writer) {
			WritePoint(writer, _Range.Start);
			WritePoint(writer, _Range.End);
			WritePoint(writer, _NameRange.Start);
			WritePoint(writer, _NameRange.End);
			writer.Write(_IsFake);
		}
		public virtual void ReadData(BinaryReader reader) {
			// C# evaluates arguments left to right, so the first ReadPoint becomes Start and the
			// second End, matching the write order.
			_Range = new TextRange(ReadPoint(reader), ReadPoint(reader));
			_NameRange = new SourceRange(ReadPoint(reader), ReadPoint(reader));
			_IsFake = reader.ReadBoolean();
		}
		/// <summary>
		/// Writes the element's tag and data; null is written as the None tag.
		/// </summary>
		public static void Write(BinaryWriter writer, LiteElement element) {
			// A null element takes a single byte, which lets lists of children contain null
			// entries and read them back as null.
			if (element == null) {
				writer.Write((byte)LiteElementType.None);
				return;
			}
			writer.Write((byte)_Tags[element.GetType()]);
			element.WriteData(writer);
		}
		/// <summary>
		/// Reads an element written by Write; the element belongs to the given file.
		/// </summary>
		public static LiteElement Read(BinaryReader reader, SourceFile file) {
			// Unknown tags throw KeyNotFoundException at the _Types lookup; the None tag consumes
			// only its one byte.
			LiteElementType tag = (LiteElementType)reader.ReadByte();
			if (tag == LiteElementType.None)
				return null;
			LiteElement element = (LiteElement)Activator.CreateInstance(_Types[tag], true);
			// The file must be set before ReadData runs, because the subclasses read their
			// children with FirstSourceFile and so pass the same file down the whole subtree.
			element._File = file;
			element.ReadData(reader);
			return element;
		}
		protected static void WriteFile(BinaryWriter writer, SourceFile file) {
			// Only the file name is stored; ReadFile builds a new SourceFile from that path rather
			// than returning an existing instance.
			WriteString(writer, file != null ? file.Name : null);
		}
		protected static object ReadFile(BinaryReader reader) {
			string filePath = ReadString(reader);
			return filePath != null ? new SourceFile(filePath) : null;
		}
		protected static void WriteString(BinaryWriter writer, string value) {
			// A leading flag separates null from a string: null is written as false alone, while
			// any other value, even an empty one, is written as true followed by BinaryWriter's
			// length-prefixed string.
			writer.Write(value != null);
			if (value != null)
				writer.Write(value);
		}
		protected static string ReadString(BinaryReader reader) {
			return reader.ReadBoolean() ? reader.ReadString() : null;
		}
		static void WritePoint(BinaryWriter writer, SourcePoint point) {
			writer.Write(point.Line);
			writer.Write(point.Offset);
		}
		static SourcePoint ReadPoint(BinaryReader reader) {
			return new SourcePoint(reader.ReadInt32(), reader.ReadInt32());
		}
		#endregion
		#region Children
		/// <summary>
		/// The base keeps no child lists, so it ignores the request; subclasses that own children
		/// override it.
		/// </summary>
		public virtual void ReplaceChild(LiteElement oldElement, LiteElement newElement) {
		}
		protected virtual void Accept(IElementVisitor visitor) {
		}
		/// <summary>
		/// Subclasses yield their children here; Children and AllChildren are both built on it.
		/// </summary>
		protected virtual IEnumerable<IElement> GetAllChildren() {
			yield break;
		}
		public virtual IElement Resolve(ISourceTreeResolver resolver) {
			return null;
		}
		#endregion
		public virtual string Name { get { return null; } set { } }
		public abstract LanguageElementType ElementType { get; }
		public virtual int ImageIndex { get { return 0; } }
		public SourceFile FirstSourceFile { get { return _File; } }
		public TextRange FirstRange { get { return _Range; } }
		public SourceRange FirstNameRange { get { return _NameRange; } }
		public bool IsFakeNode { get { return _IsFake; } }
		public IElementCollection Children {
			get {
				// A new collection is built on every read, so changes made to it do not reach the
				// element.
				IElementCollection result = new IElementCollection();
				result.AddRange(GetAllChildren());
				return result;
			}
		}
		/// <summary>
		/// Lite elements keep no code blocks, so they have no code children.
		/// </summary>
		public IElementCollection CodeChildren { get { return new IElementCollection(); } }
		/// <summary>
		/// Unlike Children, this enumerates lazily and runs GetAllChildren anew each time it is
		/// walked.
		/// </summary>
		public IEnumerable<IElement> AllChildren { get { return GetAllChildren(); } }
		public IElement GetParent(LanguageElementType elementType) {
			// The search starts at the parent, not at this element, and returns null when no
			// ancestor has the requested ElementType.
			LiteElement parent = _Parent;
			while (parent != null && parent.ElementType != elementType)
				parent = parent._Parent;
			return parent;
		}
	}
	/// <summary>
	/// A lite declaration: an element with a name of its own.
	/// </summary>
	[Serializable]
	internal abstract class LiteSolidElement : LiteElement {
		string _Name;
		public LiteSolidElement() {
		}
		protected LiteSolidElement(string name) {
			_Name = name;
		}
		/// <summary>
		/// The name is copied only when the source is also a solid element; a source of another
		/// kind keeps only the base data.
		/// </summary>
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			if (source is LiteSolidElement)
				_Name = ((LiteSolidElement)source)._Name;
		}
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			// Writing and reading go through the virtual Name property, so a subclass that
			// overrides Name controls what is stored.
			WriteString(writer, Name);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			Name = ReadString(reader);
		}
		public override string Name { get { return _Name; } set { _Name = value; } }
	}
	[Serializable]
	internal abstract class LiteExpression : LiteElement, IExpression {
		/// <summary>
		/// The statement flag is copied only from another expression; it is stored as one byte
		/// after the base data.
		/// </summary>
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			if (source is LiteExpression)
				IsStatement = ((LiteExpression)source).IsStatement;
		}
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			writer.Write(IsStatement);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			IsStatement = reader.ReadBoolean();
		}
		public bool IsStatement { get; set; }
	}
	/// <summary>
	/// A lite reference to a type by name, with optional type arguments; it is not an array,
	/// pointer, reference or nullable type.
	/// </summary>
	[Serializable]
	internal class LiteTypeReferenceExpression : LiteExpression, ITypeReferenceExpression {
		string _Name;
		/// <summary>
		/// Type arguments may be any ITypeReferenceExpression, but WriteData casts each to
		/// LiteElement, so streams are built only from lite arguments.
		/// </summary>
		LiteTypeReferenceExpressionCollection _TypeArguments = new LiteTypeReferenceExpressionCollection();
		public LiteTypeReferenceExpression() {
		}
		public LiteTypeReferenceExpression(string name) {
			_Name = name;
		}
		/// <summary>
		/// The argument is appended and, if it is lite, attached to this reference; non-lite
		/// arguments keep their own parent.
		/// </summary>
		public virtual void AddTypeArgument(ITypeReferenceExpression argument) {
			_TypeArguments.Add(argument);
			AdoptIfLite(argument);
		}
		protected override IEnumerable<IElement> GetAllChildren() {
			foreach (ITypeReferenceExpression argument in _TypeArguments)
				yield return argument;
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement) {
			// Only type arguments are searched, matched by Equals through IndexOf; an element not
			// found leaves the list unchanged.
			int index = _TypeArguments.IndexOf(oldElement as ITypeReferenceExpression);
			if (index < 0)
				return;
			// A null newElement is stored in the slot instead of removing it, so the argument
			// count stays the same.
			_TypeArguments[index] = newElement as ITypeReferenceExpression;
			if (newElement != null)
				newElement.SetParent(this);
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			LiteTypeReferenceExpression typedSource = source as LiteTypeReferenceExpression;
			if (typedSource == null)
				return;
			_Name = typedSource._Name;
			foreach (ITypeReferenceExpression argument in typedSource._TypeArguments)
				AddTypeArgument(CloneIfLite(argument, options));
		}
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			WriteString(writer, _Name);
			// Layout after the base data: name, then the argument count as Int32, then each
			// argument as a tagged element.
			writer.Write(_TypeArguments.Count);
			foreach (ITypeReferenceExpression argument in _TypeArguments)
				Write(writer, (LiteElement)argument);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			_Name = ReadString(reader);
			int count = reader.ReadInt32();
			// Arguments are read back in written order; a None tag gives a null argument, which
			// AddTypeArgument stores without attaching anything.
			for (int i = 0; i < count; i++)
				AddTypeArgument((ITypeReferenceExpression)Read(reader, FirstSourceFile));
		}
		public bool Is(string fullTypeName) {
			return _Name == fullTypeName;
		}
		public bool Is(ITypeElement type) {
			return type != null && Is(type.Name);
		}
		/// <summary>
		/// For typeof(string) the reference matches if its name is "System.String" or "String"; the
		/// resolver overload below ignores its resolver and compares the same way.
		/// </summary>
		public bool Is(Type type) {
			return type != null && (Is(type.FullName) || Is(type.Name));
		}
		public bool Is(ISourceTreeResolver resolver, string fullTypeName) {
			return Is(fullTypeName);
		}
		public override string Name { get { return _Name; } set { _Name = value; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeReferenceExpression; } }
		public ITypeReferenceExpression BaseType { get { return null; } }
		public bool IsArrayType { get { return false; } }
		public int Rank { get { return 0; } }
		public bool IsPointerType { get { return false; } }
		public bool IsReferenceType { get { return false; } }
		public bool IsNullable { get { return false; } }
		/// <summary>
		/// Generic means at least one type argument; a reference with none reports false and an
		/// empty TypeArguments collection.
		/// </summary>
		public bool IsGeneric { get { return _TypeArguments.Count > 0; } }
		public ITypeReferenceExpressionCollection TypeArguments { get { return _TypeArguments; } }
	}
	/// <summary>
	/// A lite type parameter with its constraints.
	/// </summary>
	[Serializable]
	internal class LiteTypeParameterElement : LiteSolidElement, ITypeParameter {
		LiteTypeParameterConstraintCollection _Constraints = new LiteTypeParameterConstraintCollection();
		public LiteTypeParameterElement() {
		}
		public LiteTypeParameterElement(string name) : base(name) {
		}
		/// <summary>
		/// Parent and list are updated together so the constraint can find this type parameter
		/// through GetParent.
		/// </summary>
		public void AddConstraint(LiteTypeParameterConstraintElement constraint) {
			_Constraints.Add(constraint);
			constraint.SetParent(this);
		}
		protected override IEnumerable<IElement> GetAllChildren() {
			foreach (LiteTypeParameterConstraintElement constraint in _Constraints)
				yield return constraint;
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement) {
			// When the new element is not a constraint the old one is only removed, so the list
			// shrinks by one; a constraint is inserted at the same index, keeping order.
			int index = _Constraints.IndexOf(oldElement as LiteTypeParameterConstraintElement);
			if (index < 0)
				return;
			_Constraints.RemoveAt(index);
			if (newElement is LiteTypeParameterConstraintElement) {
				_Constraints.Insert(index, (LiteTypeParameterConstraintElement)newElement);
				newElement.SetParent(this);
			}
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			LiteTypeParameterElement typedSource = source as LiteTypeParameterElement;
			if (typedSource == null)
				return;
			Direction = typedSource.Direction;
			foreach (LiteTypeParameterConstraintElement constraint in typedSource._Constraints)
				AddConstraint((LiteTypeParameterConstraintElement)constraint.Clone(options));
		}
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			// The direction is written as one byte, followed by the constraint count as Int32 and
			// each constraint as a tagged element.
			writer.Write((byte)Direction);
			writer.Write(_Constraints.Count);
			foreach (LiteTypeParameterConstraintElement constraint in _Constraints)
				Write(writer, constraint);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			Direction = (TypeParameterDirection)reader.ReadByte();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				AddConstraint((LiteTypeParameterConstraintElement)Read(reader, FirstSourceFile));
		}
		public virtual ITypeReferenceExpression ActivatedType { get { return null; } }
		public TypeParameterDirection Direction { get; set; }
		public ITypeParameterConstraintCollection Constraints { get { return _Constraints; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeParameter; } }
	}
	/// <summary>
	/// Base of the lite type declarations: name, visibility, type parameters and members. Members
	/// may be any IElement; only lite members are cloned deeply and only lite members can be
	/// written. Ancestors and attributes are cloned but not written.
	/// </summary>
	[Serializable]
	internal abstract class LiteTypeElement : LiteSolidElement, ITypeElement {
		LiteTypeParameterCollection _TypeParameters = new LiteTypeParameterCollection();
		IElementCollection _Members = new IElementCollection();
		LiteTypeReferenceExpressionCollection _SecondaryAncestors = new LiteTypeReferenceExpressionCollection();
		AttributeElementCollection _Attributes = new AttributeElementCollection();
		public LiteTypeElement() {
		}
		public LiteTypeElement(string name) : base(name) {
		}
		public void AddTypeParameter(LiteTypeParameterElement typeParameter) {
			_TypeParameters.Add(typeParameter);
			typeParameter.SetParent(this);
		}
		public void AddMember(IElement member) {
			_Members.Add(member);
			AdoptIfLite(member);
		}
		public void AddSecondaryAncestor(ITypeReferenceExpression ancestor) {
			_SecondaryAncestors.Add(ancestor);
			AdoptIfLite(ancestor);
		}
		public void AddAttribute(IAttributeElement attribute) {
			_Attributes.Add(attribute);
			AdoptIfLite(attribute);
		}
		protected override IEnumerable<IElement> GetAllChildren() {
			// Type parameters are yielded before members; ReplaceChild below searches members
			// only, so type parameters cannot be swapped through it.
			foreach (LiteTypeParameterElement typeParameter in _TypeParameters)
				yield return typeParameter;
			foreach (IElement member in _Members)
				yield return member;
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement) {
			int index = _Members.IndexOf(oldElement);
			if (index < 0)
				return;
			// A null newElement stays in the member slot instead of removing it.
			_Members[index] = newElement;
			if (newElement != null)
				newElement.SetParent(this);
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			LiteTypeElement typedSource = source as LiteTypeElement;
			if (typedSource == null)
				return;
			// The modifier flags are copied first, then the ancestors, attributes, type parameters
			// and members, each attached to the clone through its Add method or setter.
			Visibility = typedSource.Visibility;
			IsAbstract = typedSource.IsAbstract;
			IsSealed = typedSource.IsSealed;
			IsStatic = typedSource.IsStatic;
			PrimaryAncestor = CloneIfLite(typedSource.PrimaryAncestor, options);
			foreach (ITypeReferenceExpression ancestor in typedSource._SecondaryAncestors)
				AddSecondaryAncestor(CloneIfLite(ancestor, options));
			foreach (IAttributeElement attribute in typedSource._Attributes)
				AddAttribute(CloneIfLite(attribute, options));
			foreach (LiteTypeParameterElement typeParameter in typedSource._TypeParameters)
				AddTypeParameter((LiteTypeParameterElement)typeParameter.Clone(options));
			foreach (IElement member in typedSource._Members)
				AddMember(CloneIfLite(member, options));
		}
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			// Layout after the base data: visibility as one byte, three flag bytes, type parameter
			// count and items, then member count and items, with counts as Int32.
			writer.Write((byte)Visibility);
			writer.Write(IsAbstract);
			writer.Write(IsSealed);
			writer.Write(IsStatic);
			writer.Write(_TypeParameters.Count);
			foreach (LiteTypeParameterElement typeParameter in _TypeParameters)
				Write(writer, typeParameter);
			writer.Write(_Members.Count);
			foreach (IElement member in _Members)
				Write(writer, (LiteElement)member);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			// The byte is cast straight back to MemberVisibility, so the enum values must fit in a
			// byte for the round trip to hold.
			Visibility = (MemberVisibility)reader.ReadByte();
			IsAbstract = reader.ReadBoolean();
			IsSealed = reader.ReadBoolean();
			IsStatic = reader.ReadBoolean();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				AddTypeParameter((LiteTypeParameterElement)Read(reader, FirstSourceFile));
			count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				AddMember(Read(reader, FirstSourceFile));
		}
		public MemberVisibility Visibility { get; set; }
		public bool IsAbstract { get; set; }
		public bool IsSealed { get; set; }
		public bool IsStatic { get; set; }
		public ITypeParameterCollection TypeParameters { get { return _TypeParameters; } }
		public ITypeReferenceExpression PrimaryAncestor {
			get { return _PrimaryAncestor; }
			// Setting the ancestor also attaches it when it is lite; replacing it does not detach
			// the previous one.
			set {
				_PrimaryAncestor = value;
				AdoptIfLite(value);
			}
		}
		ITypeReferenceExpression _PrimaryAncestor;

		#region ITypeElement Members
		bool IMemberElement.IsDefaultVisibility { get { return false; } }
		bool IMemberElement.IsNew { get { return false; } }
		bool IMemberElement.IsOverride { get { return false; } }
		bool IMemberElement.IsVirtual { get { return false; } }
		bool IMemberElement.IsExtern { get { return false; } }
		bool IMemberElement.IsReadOnly { get { return false; } }
		IAttributeElementCollection IHasAttributes.Attributes { get { return _Attributes; } }
		ITypeReferenceExpressionCollection ITypeElement.SecondaryAncestors { get { return _SecondaryAncestors; } }
		/// <summary>
		/// A class ancestor anywhere up the chain is preferred over a struct, even when the struct
		/// is nearer; only with no class ancestor is the nearest struct returned.
		/// </summary>
		ITypeElement IMemberElement.ParentType { get { return (GetParent(LanguageElementType.Class) ?? GetParent(LanguageElementType.Struct)) as ITypeElement; } }
		/// <summary>
		/// The nearest alias namespace ancestor is taken, or null when there is none.
		/// </summary>
		INamespaceElement ITypeElement.ParentNamespace { get { return GetParent(LanguageElementType.AliasNamespace) as INamespaceElement; } }
		#endregion
	}
	[Serializable]
	internal class LiteClassElement : LiteTypeElement, IClassElement {
		public LiteClassElement() {
		}
		public LiteClassElement(string name) : base(name) {
		}
		public override LiteElement Clone(ElementCloneOptions options) {
			// Builds the instance directly instead of through Activator, and the CloneDataFrom
			// chain fills it the same way.
			LiteClassElement clone = new LiteClassElement();
			clone.CloneDataFrom(this, options);
			return clone;
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Class; } }
	}
	/// <summary>
	/// A lite anonymous method; it keeps no parameters of its own.
	/// </summary>
	[Serializable]
	internal class LiteAnonymousMethodExpression : LiteExpression, IAnonymousMethodExpression {
		/// <summary>
		/// One shared empty collection is returned by every instance, so Parameters is never null
		/// and never holds anything.
		/// </summary>
		static readonly LiteParameterElementCollection _NoParameters = new LiteParameterElementCollection();
		public LiteAnonymousMethodExpression() {
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			LiteAnonymousMethodExpression typedSource = source as LiteAnonymousMethodExpression;
			if (typedSource == null)
				return;
			IsAsynchronous = typedSource.IsAsynchronous;
			// Only the two flags are copied; there are no parameters or children to clone.
			ParameterListOmitted = typedSource.ParameterListOmitted;
		}
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			// Two flag bytes follow the expression data: asynchronous first, then parameter list
			// omitted.
			writer.Write(IsAsynchronous);
			writer.Write(ParameterListOmitted);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			IsAsynchronous = reader.ReadBoolean();
			ParameterListOmitted = reader.ReadBoolean();
		}
		public bool IsAsynchronous { get; set; }
		public bool ParameterListOmitted { get; set; }
		public IParameterElementCollection Parameters { get { return _NoParameters; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.AnonymousMethodExpression; } }
	}

	#region Collections
	internal class LiteTypeParameterCollection : Collection<LiteTypeParameterElement>, ITypeParameterCollection {
		/// <summary>
		/// The explicit indexer exposes each lite type parameter under the ITypeParameter
		/// interface.
		/// </summary>
		ITypeParameter ITypeParameterCollection.this[int index] { get { return this[index]; } }
	}
	internal class LiteTypeParameterConstraintCollection : Collection<LiteTypeParameterConstraintElement>, ITypeParameterConstraintCollection {
		ITypeParameterConstraint ITypeParameterConstraintCollection.this[int index] { get { return this[index]; } }
	}
	internal class LiteTypeReferenceExpressionCollection : Collection<ITypeReferenceExpression>, ITypeReferenceExpressionCollection {
	}
	internal class LiteParameterElementCollection : Collection<IParameterElement>, IParameterElementCollection {
	}
	/// <summary>
	/// Namespaces of an alias namespace; DeepClone clones the lite ones and keeps the others.
	/// </summary>
	internal class LiteNamespaceElementCollection : Collection<INamespaceElement>, INamespaceElementCollection {
		public LiteNamespaceElementCollection DeepClone(ElementCloneOptions options) {
			LiteNamespaceElementCollection result = new LiteNamespaceElementCollection();
			foreach (INamespaceElement item in this)
				result.Add(LiteElement.CloneIfLite(item, options));
			return result;
		}
	}
	internal class LiteTypeElementCollection : Collection<ITypeElement>, ITypeElementCollection {
		public void AddRange(ITypeElementCollection types) {
			// Appends every entry in order, keeping duplicates and leaving parents untouched.
			foreach (ITypeElement type in types)
				Add(type);
		}
		public LiteTypeElementCollection DeepClone(ElementCloneOptions options) {
			LiteTypeElementCollection result = new LiteTypeElementCollection();
			foreach (ITypeElement item in this)
				result.Add(LiteElement.CloneIfLite(item, options));
			return result;
		}
	}
	#endregion
}
