/*
 * Models declarations as a tree of LanguageElement nodes: source files, namespaces, types,
 * members, parameters, variables, accessors, type parameters and attributes. Each node has a
 * parent, ordered code children (Nodes) and detail nodes, and each kind reports its own
 * ElementType. Children are attached through AddNode and AddDetailNode, which also set the child's
 * parent. Several setters store a part in a typed property and also attach it as a detail node.
 * Cloning starts in BaseElement.Clone with a member-wise copy, then CloneDataFrom gives the clone
 * new child lists and recursively cloned children. GetParent walks up the parent chain, while
 * cyclomatic complexity is summed down over code children.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// Root of the code model classes: an element that can be cloned.
	/// </summary>
	public abstract partial class BaseElement {
		/// <summary>
		/// The default clone is a member-wise copy whose element data CloneDataFrom then rebuilds;
		/// classes that keep their type through a fresh instance override this.
		/// </summary>
		public virtual BaseElement Clone(ElementCloneOptions options) {
			// MemberwiseClone keeps the runtime class but copies field references, so until
			// CloneDataFrom runs the clone shares every list and child object with the source.
			BaseElement clone = (BaseElement)MemberwiseClone();
			// Runs on the clone with the original as source, so overrides read from the source and
			// write into this; fields an override leaves alone keep the shared member-wise values.
			clone.CloneDataFrom(this, options);
			return clone;
		}
		/// <summary>
		/// Does nothing at this level; overrides chain through base.CloneDataFrom first, as
		/// JoinExpressionBase does, so each class level rebuilds its own fields in turn.
		/// </summary>
		public virtual void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
		}
	}
	/// <summary>
	/// A node of the parsed (fat) code model: name, ranges, parent, child nodes and detail nodes
	/// (parts such as parameters or type references that are not code children).
	/// </summary>
	public abstract partial class LanguageElement : BaseElement, IElement {
		string _Name;
		SourceRange _NameRange;
		/// <summary>
		/// Full source extent; Range has no setter, so only SetRange and CloneDataFrom write this
		/// field.
		/// </summary>
		SourceRange _Range;
		/// <summary>
		/// Read through IsFakeNode and written only by SetFakeFlag and cloning.
		/// </summary>
		bool _IsFake;
		/// <summary>
		/// Only AddNode, AddDetailNode and CloneDataFrom write this link, so a node gets a parent
		/// only by being added to another element.
		/// </summary>
		LanguageElement _Parent;
		/// <summary>
		/// Code children and detail nodes stay apart: Children, CodeChildren and the complexity sum
		/// read only _Nodes, while AllChildren yields both lists.
		/// </summary>
		LanguageElementCollection _Nodes = new LanguageElementCollection();
		LanguageElementCollection _DetailNodes = new LanguageElementCollection();

		protected LanguageElement() {
		}
		protected LanguageElement(string name) {
			_Name = name;
		}
		/// <summary>
		/// Copies name, ranges and fake flag, and clones every node and detail node of the source
		/// under this element; the clone gets no parent.
		/// </summary>
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			// A source that is not a LanguageElement leaves the member-wise copy untouched.
			LanguageElement element = source as LanguageElement;
			if (element == null)
				return;
			_Name = element._Name;
			_NameRange = element._NameRange;
			_Range = element._Range;
			_IsFake = element._IsFake;
			// The clone is detached from the source's parent even though the member-wise copy
			// pointed there; its own children point back to it through AddNode below.
			_Parent = null;
			// New lists are required because the member-wise copy still holds the source's lists,
			// and adding the cloned children to those would grow the source's tree and give each
			// of its nodes a duplicate.
			_Nodes = new LanguageElementCollection();
			_DetailNodes = new LanguageElementCollection();
			// Each child goes through its own virtual Clone, so the copy is recursive down the
			// subtree, and AddNode makes this clone the parent of every cloned child.
			foreach (LanguageElement node in element._Nodes)
				AddNode((LanguageElement)node.Clone(options));
			// Detail nodes are cloned the same way and kept in the detail list, in their original
			// order.
			foreach (LanguageElement node in element._DetailNodes)
				AddDetailNode((LanguageElement)node.Clone(options));
		}
		public void AddNode(LanguageElement node) {
			// A null node is ignored, so optional parts can be passed in without a check by the
			// caller.
			if (node == null)
				return;
			// This parent link is what GetParent and EventAccessor.EventName walk.
			node._Parent = this;
			_Nodes.Add(node);
		}
		/// <summary>
		/// A null collection adds nothing; each item goes through AddNode, so null items are
		/// skipped and every added item gets this element as parent.
		/// </summary>
		public void AddNodes(LanguageElementCollection nodes) {
			if (nodes != null)
				foreach (LanguageElement node in nodes)
					AddNode(node);
		}
		public void AddDetailNode(LanguageElement node) {
			if (node == null)
				return;
			node._Parent = this;
			_DetailNodes.Add(node);
		}
		/// <summary>
		/// Same rules as AddNodes, but the items go into the detail list.
		/// </summary>
		public void AddDetailNodes(LanguageElementCollection nodes) {
			if (nodes != null)
				foreach (LanguageElement node in nodes)
					AddDetailNode(node);
		}
		/// <summary>
		/// Appends the given items; a null collection adds nothing.
		/// </summary>
		protected static void AddRange<T>(List<T> target, IEnumerable<T> items) {
			// Used by the expression classes to fill their typed lists; unlike AddNodes it sets no
			// parent and attaches nothing to the tree.
			if (items != null)
				target.AddRange(items);
		}
		public void SetRange(SourceRange range) {
			_Range = range;
		}
		public void SetFakeFlag(bool isFake) {
			_IsFake = isFake;
		}
		/// <summary>
		/// The search starts at the parent, never at this element: a Method asked for
		/// LanguageElementType.Method returns an enclosing method, not itself. It returns null when
		/// no ancestor matches, as for a Param under a Method under a Class that is asked for
		/// Namespace when nothing above the class is one.
		/// </summary>
		public LanguageElement GetParent(LanguageElementType elementType) {
			LanguageElement parent = _Parent;
			while (parent != null && parent.ElementType != elementType)
				parent = parent._Parent;
			return parent;
		}
		/// <summary>
		/// Element kinds without an image keep this -1; subclasses override it.
		/// </summary>
		public virtual int GetImageIndex() {
			return -1;
		}
		/// <summary>
		/// A plain element adds no branch of its own: its complexity is that of its children.
		/// </summary>
		public virtual int GetCyclomaticComplexity() {
			return GetChildCyclomaticComplexity();
		}
		/// <summary>
		/// Sums the virtual GetCyclomaticComplexity of direct code children only, each of which
		/// recurses the same way, so detail nodes never count. For example, two children reporting
		/// 1 and 2 give 3, and an element with no children gives 0.
		/// </summary>
		public int GetChildCyclomaticComplexity() {
			int result = 0;
			foreach (LanguageElement node in _Nodes)
				result += node.GetCyclomaticComplexity();
			return result;
		}
		public virtual string Name { get { return _Name; } set { _Name = value; } }
		public SourceRange NameRange { get { return _NameRange; } set { _NameRange = value; } }
		public SourceRange Range { get { return _Range; } }
		public bool IsFakeNode { get { return _IsFake; } }
		public LanguageElement Parent { get { return _Parent; } }
		public LanguageElementCollection Nodes { get { return _Nodes; } }
		public LanguageElementCollection DetailNodes { get { return _DetailNodes; } }
		public abstract LanguageElementType ElementType { get; }
		protected virtual int ThisMaintenanceComplexity { get { return 0; } }
		public virtual bool CompletesPrevious { get { return false; } }
		public virtual bool CanContainCode { get { return false; } }

		#region IElement Members
		TextRange IElement.FirstRange { get { return _Range; } }
		SourceRange IElement.FirstNameRange { get { return _NameRange; } }
		/// <summary>
		/// Children and CodeChildren both copy _Nodes into a new collection on every access, so the
		/// two return the same elements.
		/// </summary>
		IElementCollection IElement.Children { get { return ToIElementCollection(_Nodes); } }
		IElementCollection IElement.CodeChildren { get { return ToIElementCollection(_Nodes); } }
		/// <summary>
		/// Detail nodes come first, then code nodes, each list in insertion order; the sequence is
		/// produced lazily each time it is enumerated.
		/// </summary>
		IEnumerable<IElement> IElement.AllChildren {
			get {
				foreach (LanguageElement node in _DetailNodes)
					yield return node;
				foreach (LanguageElement node in _Nodes)
					yield return node;
			}
		}
		IElement IElement.GetParent(LanguageElementType elementType) {
			return GetParent(elementType);
		}
		static IElementCollection ToIElementCollection(LanguageElementCollection nodes) {
			IElementCollection result = new IElementCollection();
			result.AddRange(nodes);
			return result;
		}
		#endregion
	}
	/// <summary>
	/// A source file node; its name is the file path.
	/// </summary>
	public partial class SourceFile : LanguageElement {
		public SourceFile(string filePath) : base(filePath) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.SourceFile; } }
	}
	public partial class Namespace : LanguageElement {
		public Namespace(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Namespace; } }
	}

	#region Members
	/// <summary>
	/// An element with a visibility, modifiers, an optional generic modifier and a name qualifier.
	/// </summary>
	public abstract partial class AccessSpecifiedElement : LanguageElement {
		/// <summary>
		/// Starts as a fresh AccessSpecifiers so the Is* properties work before SetAccessSpecifiers
		/// is ever called.
		/// </summary>
		AccessSpecifiers _AccessSpecifiers = new AccessSpecifiers();
		protected AccessSpecifiedElement() {
		}
		protected AccessSpecifiedElement(string name) : base(name) {
		}
		/// <summary>
		/// Replaces the flags object rather than copying its flags, so the element and the caller
		/// then share one object; it must not be null, since every Is* property dereferences it.
		/// </summary>
		public void SetAccessSpecifiers(AccessSpecifiers accessSpecifiers) {
			_AccessSpecifiers = accessSpecifiers;
		}
		public void SetVisibility(MemberVisibility visibility) {
			Visibility = visibility;
		}
		public void SetGenericModifier(GenericModifier genericModifier) {
			GenericModifier = genericModifier;
		}
		public AccessSpecifiers AccessSpecifiers { get { return _AccessSpecifiers; } set { _AccessSpecifiers = value; } }
		/// <summary>
		/// Visibility is stored apart from the flags object, while IsDefaultVisibility lives in it,
		/// so replacing the flags does not change Visibility.
		/// </summary>
		public MemberVisibility Visibility { get; set; }
		/// <summary>
		/// Only SetGenericModifier writes this.
		/// </summary>
		public GenericModifier GenericModifier { get; private set; }
		public Expression NameQualifier { get; set; }
		public bool IsDefaultVisibility { get { return _AccessSpecifiers.IsDefaultVisibility; } set { _AccessSpecifiers.IsDefaultVisibility = value; } }
		public bool IsAbstract { get { return _AccessSpecifiers.IsAbstract; } set { _AccessSpecifiers.IsAbstract = value; } }
		public bool IsNew { get { return _AccessSpecifiers.IsNew; } set { _AccessSpecifiers.IsNew = value; } }
		public bool IsOverride { get { return _AccessSpecifiers.IsOverride; } set { _AccessSpecifiers.IsOverride = value; } }
		public bool IsSealed { get { return _AccessSpecifiers.IsSealed; } set { _AccessSpecifiers.IsSealed = value; } }
		public bool IsStatic { get { return _AccessSpecifiers.IsStatic; } set { _AccessSpecifiers.IsStatic = value; } }
		public bool IsVirtual { get { return _AccessSpecifiers.IsVirtual; } set { _AccessSpecifiers.IsVirtual = value; } }
		public bool IsExtern { get { return _AccessSpecifiers.IsExtern; } set { _AccessSpecifiers.IsExtern = value; } }
		public bool IsReadOnly { get { return _AccessSpecifiers.IsReadOnly; } set { _AccessSpecifiers.IsReadOnly = value; } }
	}
	public abstract partial class Member : AccessSpecifiedElement {
		protected Member() {
		}
		protected Member(string name) : base(name) {
		}
		/// <summary>
		/// The type name given to a constructor stands until a type reference is set.
		/// </summary>
		protected Member(string typeName, string name) : base(name) {
			MemberType = typeName;
		}
		/// <summary>
		/// The given attribute sections replace the member's; a bare attribute gets a section of its own.
		/// </summary>
		public void SetAttributes(LanguageElementCollection attributes) {
			// The old sections are removed from the detail nodes before the list is cleared;
			// clearing first would lose the references needed to take them out of DetailNodes.
			foreach (LanguageElement section in _AttributeSections)
				DetailNodes.Remove(section);
			_AttributeSections.Clear();
			// A null collection throws here, and an item that is neither an AttributeSection nor
			// an Attribute fails the cast below with InvalidCastException.
			foreach (LanguageElement attribute in attributes) {
				AttributeSection section = attribute as AttributeSection;
				if (section == null) {
					// For example, passing [sectionA, attrB] keeps sectionA as it is and wraps
					// attrB in a new section, giving two sections in that order.
					section = new AttributeSection();
					section.AddAttribute((Attribute)attribute);
				}
				AddAttributeSection(section);
			}
		}
		public LanguageElementCollection Attributes { get { return _AttributeSections; } }
		public string MemberType { get; private set; }
		public TypeReferenceExpression MemberTypeReference {
			get { return _MemberTypeReference; }
			set {
				_MemberTypeReference = value;
				// A null reference keeps the old name: Member("int", "x") given a reference named
				// "long" reports MemberType "long", and a later null leaves "long" while the
				// reference becomes null.
				MemberType = value != null ? value.Name : MemberType;
			}
		}
		TypeReferenceExpression _MemberTypeReference;
	}
	public abstract partial class MemberWithParameters : Member {
		LanguageElementCollection _Parameters = new LanguageElementCollection();
		protected MemberWithParameters(string typeName, string name) : base(typeName, name) {
		}
		public void SetParameters(LanguageElementCollection parameters) {
			// Adopts the caller's collection instead of copying it, so later changes to that
			// collection show in Parameters; the items are not attached as nodes or detail nodes
			// here.
			_Parameters = parameters;
		}
		public LanguageElementCollection Parameters { get { return _Parameters; } }
	}
	public partial class Method : MemberWithParameters {
		public Method(string returnType, string name) : base(returnType, name) {
		}
		public MethodTypeEnum MethodType { get; set; }
		/// <summary>
		/// Derived from MethodType each time rather than stored.
		/// </summary>
		public bool IsDestructor { get { return MethodType == MethodTypeEnum.Destructor; } }
		public bool IsAsynchronous { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Method; } }
	}
	public partial class Property : MemberWithParameters {
		public Property(string typeName, string name) : base(typeName, name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Property; } }
	}
	public partial class Event : Member {
		public Event(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Event; } }
	}
	public class EnumElement : Member {
		public EnumElement(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.EnumElement; } }
	}
	public partial class Param : Member {
		protected Param() {
		}
		public Param(string name) : base(name) {
		}
		public Param(string typeName, string name) : base(typeName, name) {
		}
		public ArgumentDirection Direction { get; set; }
		public bool IsOptional { get; set; }
		public Expression DefaultValueExpression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Parameter; } }
	}
	/// <summary>
	/// Base of fields, locals and query identifiers.
	/// </summary>
	public abstract partial class BaseVariable : Member {
		protected BaseVariable(string name) : base(name) {
		}
		protected BaseVariable(string typeName, string name) : base(typeName, name) {
		}
		public void AddArrayNameModifier(ArrayNameModifier modifier) {
			// The modifier is kept only as a detail node, with no list of its own, so it is found
			// through DetailNodes.
			AddDetailNode(modifier);
		}
		public bool IsImplicit { get; set; }
		public bool IsReturnedValue { get; set; }
	}
	/// <summary>
	/// A field or local; variables declared together ("a = 1, b = 2") are chained.
	/// </summary>
	public class Variable : BaseVariable {
		public Variable(string name) : base(name) {
		}
		public Variable(string typeName, string name) : base(typeName, name) {
		}
		/// <summary>
		/// Each setter links one direction only; chaining a and b both ways needs
		/// a.SetNextVariable(b) and b.SetPreviousVariable(a).
		/// </summary>
		public void SetPreviousVariable(Variable variable) {
			PreviousVariable = variable;
		}
		public void SetNextVariable(Variable variable) {
			NextVariable = variable;
		}
		public Variable PreviousVariable { get; private set; }
		public Variable NextVariable { get; private set; }
		public bool IsTypeDef { get; set; }
		public bool IsObjectCreationInit { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Variable; } }
	}
	public class InitializedVariable : Variable {
		public InitializedVariable(string typeName, string name) : base(typeName, name) {
		}
		public InitializedVariable(string typeName, string name, Expression expression) : base(typeName, name) {
			Expression = expression;
		}
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.InitializedVariable; } }
	}
	public class ImplicitVariable : InitializedVariable {
		/// <summary>
		/// MemberType is the empty string here until a MemberTypeReference is set.
		/// </summary>
		public ImplicitVariable(string name, Expression expression) : base(string.Empty, name, expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.ImplicitVariable; } }
	}
	public class Const : Variable {
		public Const(string name) : base(name) {
		}
		/// <summary>
		/// Const derives from Variable rather than InitializedVariable, so it declares its own
		/// Expression property.
		/// </summary>
		public Const(string typeName, string name, Expression expression) : base(typeName, name) {
			Expression = expression;
		}
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Const; } }
	}
	public class QueryIdent : BaseVariable {
		public QueryIdent(string typeName, string name, Expression expression) : base(typeName, name) {
			Expression = expression;
		}
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.QueryIdent; } }
	}
	/// <summary>
	/// An array modifier on a variable name, such as the [2, 3] of "int a[2, 3]".
	/// </summary>
	public class ArrayNameModifier : LanguageElement {
		public ArrayNameModifier(int rank, ExpressionCollection sizeInitializers) {
			Rank = rank;
			SizeInitializers = sizeInitializers;
		}
		/// <summary>
		/// Rank and size initializers are fixed at construction; the sizes are a plain collection,
		/// not child nodes.
		/// </summary>
		public int Rank { get; private set; }
		public ExpressionCollection SizeInitializers { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ArrayNameModifier; } }
	}
	/// <summary>
	/// A property or event accessor.
	/// </summary>
	public abstract class Accessor : AccessSpecifiedElement {
	}
	public class Get : Accessor {
		public override LanguageElementType ElementType { get { return LanguageElementType.PropertyGet; } }
	}
	public partial class Set : Accessor {
		public override LanguageElementType ElementType { get { return LanguageElementType.PropertySet; } }
	}
	/// <summary>
	/// An accessor of an event; the event is its parent.
	/// </summary>
	public abstract class EventAccessor : Accessor {
		/// <summary>
		/// Null when the accessor has no parent, as for a fresh clone, since cloning clears the
		/// parent link.
		/// </summary>
		public string EventName { get { return Parent != null ? Parent.Name : null; } }
	}
	#endregion

	#region Types
	public abstract partial class TypeDeclaration : AccessSpecifiedElement {
		/// <summary>
		/// Secondary ancestors are kept in two places: in this list for typed access, and as detail
		/// nodes so they appear in AllChildren with this type as parent.
		/// </summary>
		TypeReferenceExpressionCollection _SecondaryAncestorTypes = new TypeReferenceExpressionCollection();
		protected TypeDeclaration(string name) : base(name) {
		}
		public void AddSecondaryAncestorType(TypeReferenceExpression type) {
			_SecondaryAncestorTypes.Add(type);
			AddDetailNode(type);
		}
		public TypeReferenceExpression PrimaryAncestorType {
			get { return _PrimaryAncestorType; }
			set {
				// Each set also appends the value as a detail node; AddDetailNode skips null, so a
				// null value only clears the field.
				_PrimaryAncestorType = value;
				AddDetailNode(value);
			}
		}
		TypeReferenceExpression _PrimaryAncestorType;
		public TypeReferenceExpressionCollection SecondaryAncestorTypes { get { return _SecondaryAncestorTypes; } }
	}
	public class Class : TypeDeclaration {
		public Class(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Class; } }
	}
	public class Struct : TypeDeclaration {
		public Struct(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Struct; } }
	}
	public class Interface : TypeDeclaration {
		public Interface(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Interface; } }
	}
	public class Module : TypeDeclaration {
		public Module(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Module; } }
	}
	public class Enumeration : TypeDeclaration {
		public Enumeration(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Enum; } }
	}
	public partial class TypeParameter : LanguageElement {
		public TypeParameter(string name) : base(name) {
		}
		public TypeParameterDirection Direction { get; set; }
		public TypeParameterConstraintCollection Constraints { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeParameter; } }
	}
	public abstract partial class TypeParameterConstraint : LanguageElement {
		protected TypeParameterConstraint(string name, SourceRange range) : base(name) {
			// The range is set at construction, so every constraint kind carries its own source
			// range from the start.
			SetRange(range);
		}
	}
	public class ClassTypeParameterConstraint : TypeParameterConstraint {
		public ClassTypeParameterConstraint(string name, SourceRange range) : base(name, range) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.ClassTypeParameterConstraint; } }
	}
	public class NewTypeParameterConstraint : TypeParameterConstraint {
		public NewTypeParameterConstraint(string name, SourceRange range) : base(name, range) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.NewTypeParameterConstraint; } }
	}
	public class StructTypeParameterConstraint : TypeParameterConstraint {
		public StructTypeParameterConstraint(string name, SourceRange range) : base(name, range) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.StructTypeParameterConstraint; } }
	}
	/// <summary>
	/// A constraint naming a type; its name is that of the type.
	/// </summary>
	public class NamedTypeParameterConstraint : TypeParameterConstraint {
		public NamedTypeParameterConstraint(TypeReferenceExpression typeReference)
			: base(typeReference != null ? typeReference.Name : null, SourceRange.Empty) {
			TypeReference = typeReference;
			AddDetailNode(typeReference);
		}
		public TypeReferenceExpression TypeReference { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.NamedTypeParameterConstraint; } }
	}
	public partial class Attribute : LanguageElement {
		public Expression Qualifier { get; set; }
		public ExpressionCollection Arguments { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Attribute; } }
	}
	public class AttributeSection : LanguageElement {
		/// <summary>
		/// Attributes become code nodes of the section, not detail nodes, so they show in Nodes and
		/// Children.
		/// </summary>
		public void AddAttribute(Attribute attribute) {
			AddNode(attribute);
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AttributeSection; } }
	}
	#endregion
}
