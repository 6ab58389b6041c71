using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// Reads any element as a fat element, and clones an element whatever its kind.
	/// </summary>
	public static class ElementExtensions {
		/// <summary>
		/// A fat element is returned as it is; a lite one is converted into a new fat element.
		/// </summary>
		public static LanguageElement ToLanguageElement(this IElement element) {
			LanguageElement languageElement = element as LanguageElement;
			if (languageElement != null || element == null)
				return languageElement;
			return LanguageElementConverter.ConvertElement(element);
		}
		public static IElement Clone(this IElement element) {
			if (element is BaseElement)
				return ((BaseElement)element).Clone() as IElement;
			if (element is LiteElement)
				return ((LiteElement)element).Clone(new ElementCloneOptions());
			return element;
		}
		public static IElement Resolve(this ITypeReferenceExpression expression, ISourceTreeResolver resolver) {
			return resolver != null ? resolver.Resolve(expression) : null;
		}
		/// <summary>
		/// The clone of a node that the source element owns as a node or detail node is the node at
		/// the same place in the cloned element; a node it does not own is cloned alone.
		/// </summary>
		internal static T CloneOf<T>(LanguageElement source, LanguageElement clone, T node) where T : LanguageElement {
			if (node == null)
				return null;
			int index = source.DetailNodes.IndexOf(node);
			if (index >= 0)
				return clone.DetailNodes[index] as T;
			index = source.Nodes.IndexOf(node);
			if (index >= 0)
				return clone.Nodes[index] as T;
			return node.Clone() as T;
		}
		/// <summary>
		/// The given list filled with the clones (see CloneOf) of the nodes; null nodes give an empty list.
		/// </summary>
		internal static TList CloneAllOf<TList, T>(LanguageElement source, LanguageElement clone, IEnumerable<T> nodes, TList target) where TList : List<T> where T : LanguageElement {
			if (nodes != null)
				foreach (T node in nodes)
					target.Add(CloneOf(source, clone, node));
			return target;
		}
	}

	#region Collections
	public partial class TypeReferenceExpressionCollection {
		public void Add(IElement element) {
			base.Add((TypeReferenceExpression)element);
		}
	}
	public partial class TypeParameterConstraintCollection : ITypeParameterConstraintCollection {
		ITypeParameterConstraint ITypeParameterConstraintCollection.this[int index] { get { return this[index]; } }
	}
	public class ParameterElementCollection : List<IParameterElement>, IParameterElementCollection {
	}
	public class AttributeElementCollection : List<IAttributeElement>, IAttributeElementCollection {
	}
	public class TypeParameterElementCollection : List<ITypeParameter>, ITypeParameterCollection {
	}
	public class NamespaceElementCollection : List<INamespaceElement>, INamespaceElementCollection {
	}
	public class TypeElementCollection : List<ITypeElement>, ITypeElementCollection {
	}
	#endregion

	public partial class AccessSpecifiers {
		public AccessSpecifiers Clone() {
			return (AccessSpecifiers)MemberwiseClone();
		}
	}
	public partial class GenericModifier : LanguageElement {
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			GenericModifier modifier = source as GenericModifier;
			if (modifier != null)
				_TypeParameters = ElementExtensions.CloneAllOf(modifier, this, modifier._TypeParameters, new TypeParameterCollection());
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.GenericModifier; } }
	}
	public abstract partial class BaseElement {
		public BaseElement Clone() {
			return Clone(new ElementCloneOptions());
		}
	}
	public abstract partial class LanguageElement {
		public int NodeCount { get { return _Nodes.Count; } }
		public TypeDeclaration GetParentTypeDeclaration() {
			LanguageElement parent = _Parent;
			while (parent != null && !(parent is TypeDeclaration))
				parent = parent._Parent;
			return parent as TypeDeclaration;
		}
	}
	public partial class Namespace : INamespaceElement {
		public string FullName {
			get {
				Namespace parent = GetParent(LanguageElementType.Namespace) as Namespace;
				return parent != null ? parent.FullName + "." + Name : Name;
			}
		}
		INamespaceElementCollection INamespaceElement.Namespaces {
			get {
				NamespaceElementCollection result = new NamespaceElementCollection();
				foreach (LanguageElement node in Nodes)
					if (node is Namespace)
						result.Add((Namespace)node);
				return result;
			}
		}
		ITypeElementCollection INamespaceElement.Types {
			get {
				TypeElementCollection result = new TypeElementCollection();
				foreach (LanguageElement node in Nodes)
					if (node is TypeDeclaration)
						result.Add((TypeDeclaration)node);
				return result;
			}
		}
	}

	#region Members
	public abstract partial class AccessSpecifiedElement {
		/// <summary>
		/// The clone gets modifiers and a generic modifier of its own, so changing them leaves the
		/// source as it was.
		/// </summary>
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			AccessSpecifiedElement element = source as AccessSpecifiedElement;
			if (element == null)
				return;
			_AccessSpecifiers = element._AccessSpecifiers.Clone();
			GenericModifier = ElementExtensions.CloneOf(element, this, element.GenericModifier);
		}
		public ITypeElement ParentType { get { return GetParentTypeDeclaration(); } }
		public ITypeParameterCollection TypeParameters {
			get {
				TypeParameterElementCollection result = new TypeParameterElementCollection();
				if (GenericModifier != null)
					foreach (TypeParameter typeParameter in GenericModifier.TypeParameters)
						result.Add(typeParameter);
				return result;
			}
		}
	}
	/// <summary>
	/// A member's doc comment, attribute sections and (VB) implements list.
	/// </summary>
	public abstract partial class Member : IMemberElement {
		LanguageElementCollection _AttributeSections = new LanguageElementCollection();
		List<string> _Implements = new List<string>();
		ExpressionCollection _ImplementsExpressions = new ExpressionCollection();
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			Member member = source as Member;
			if (member == null)
				return;
			MemberType = member.MemberType;
			_MemberTypeReference = ElementExtensions.CloneOf(member, this, member._MemberTypeReference);
			DocComment = ElementExtensions.CloneOf(member, this, member.DocComment);
			_AttributeSections = ElementExtensions.CloneAllOf(member, this, member._AttributeSections, new LanguageElementCollection());
			_Implements = new List<string>(member._Implements);
			_ImplementsExpressions = ElementExtensions.CloneAllOf(member, this, member._ImplementsExpressions, new ExpressionCollection());
		}
		public void SetDocComment(XmlDocComment docComment) {
			DocComment = docComment;
			AddDetailNode(docComment);
		}
		public void AddAttributeSection(AttributeSection section) {
			_AttributeSections.Add(section);
			AddDetailNode(section);
		}
		/// <summary>
		/// Adds the implemented member's expression and its name to the implements list.
		/// </summary>
		public void AddImplementsExpression(Expression expression) {
			_ImplementsExpressions.Add(expression);
			_Implements.Add(expression.Name);
		}
		public XmlDocComment DocComment { get; private set; }
		public LanguageElementCollection AttributeSections { get { return _AttributeSections; } }
		public int AttributeSectionsCount { get { return _AttributeSections.Count; } }
		public List<string> Implements { get { return _Implements; } }
		public ExpressionCollection ImplementsExpressions { get { return _ImplementsExpressions; } }
		/// <summary>
		/// The attributes of the attribute sections.
		/// </summary>
		protected IAttributeElementCollection GetAttributeElements() {
			AttributeElementCollection result = new AttributeElementCollection();
			foreach (LanguageElement section in _AttributeSections)
				foreach (LanguageElement attribute in section.Nodes)
					if (attribute is Attribute)
						result.Add((Attribute)attribute);
			return result;
		}
	}
	public abstract partial class MemberWithParameters {
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			MemberWithParameters member = source as MemberWithParameters;
			if (member == null)
				return;
			_Parameters = ElementExtensions.CloneAllOf(member, this, member._Parameters, new LanguageElementCollection());
		}
		/// <summary>
		/// Parameters are stored and also added as detail nodes; null adds nothing.
		/// </summary>
		public void AddParameters(LanguageElementCollection parameters) {
			if (parameters == null)
				return;
			_Parameters.AddRange(parameters);
			AddDetailNodes(parameters);
		}
		public int ParameterCount { get { return _Parameters.Count; } }
		protected IParameterElementCollection GetParameterElements() {
			ParameterElementCollection result = new ParameterElementCollection();
			foreach (LanguageElement parameter in _Parameters)
				if (parameter is IParameterElement)
					result.Add((IParameterElement)parameter);
			return result;
		}
	}
	public partial class Method : IMethodElement {
		public Method() : base(null, null) {
		}
		public Method(string name) : base(null, name) {
		}
		/// <summary>
		/// A body is written even for a member that would otherwise have none (abstract, extern or
		/// in an interface).
		/// </summary>
		public bool GenerateCodeBlock { get; set; }
		public bool IsConstructor { get { return MethodType == MethodTypeEnum.Constructor; } }
		/// <summary>
		/// A method that is not in a source file was built from a referenced assembly.
		/// </summary>
		public bool InReferencedAssembly { get { return GetParent(LanguageElementType.SourceFile) == null; } }
		ITypeReferenceExpression IHasType.Type { get { return MemberTypeReference; } }
		IParameterElementCollection IWithParameters.Parameters { get { return GetParameterElements(); } }
		IAttributeElementCollection IHasAttributes.Attributes { get { return GetAttributeElements(); } }
	}
	/// <summary>
	/// A method declared without a body (a partial or external declaration).
	/// </summary>
	public class MethodPrototype : Method {
		public MethodPrototype(string returnType, string name) : base(returnType, name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.MethodPrototype; } }
	}
	public partial class Property : IPropertyElement {
		public Property() : base(null, null) {
		}
		public bool IsIndexed { get { return ParameterCount > 0; } }
		/// <summary>
		/// Fat accessors are Get and Set nodes, not methods.
		/// </summary>
		IMethodElement IPropertyElement.GetMethod { get { return null; } }
		IMethodElement IPropertyElement.SetMethod { get { return null; } }
		ITypeReferenceExpression IHasType.Type { get { return MemberTypeReference; } }
		IParameterElementCollection IWithParameters.Parameters { get { return GetParameterElements(); } }
	}
	public partial class Event : IEventElement {
		public Event() : base(null) {
		}
		ITypeReferenceExpression IHasType.Type { get { return MemberTypeReference; } }
	}
	public abstract partial class BaseVariable : IHasType {
		ITypeReferenceExpression IHasType.Type { get { return MemberTypeReference; } }
	}
	public partial class Param : IParameterElement {
		ITypeReferenceExpression IHasType.Type { get { return MemberTypeReference; } }
		IExpression IParameterElement.DefaultValue { get { return DefaultValueExpression; } }
	}
	/// <summary>
	/// The setter's implicit value parameter.
	/// </summary>
	public partial class Set {
		public void AddParameter(Param parameter) {
			AddDetailNode(parameter);
		}
	}
	#endregion

	#region Types
	public abstract partial class TypeDeclaration : ITypeElement {
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			TypeDeclaration type = source as TypeDeclaration;
			if (type == null)
				return;
			_PrimaryAncestorType = ElementExtensions.CloneOf(type, this, type._PrimaryAncestorType);
			_SecondaryAncestorTypes = ElementExtensions.CloneAllOf(type, this, type._SecondaryAncestorTypes, new TypeReferenceExpressionCollection());
		}
		public SourceFile FileNode { get { return GetParent(LanguageElementType.SourceFile) as SourceFile; } }
		public INamespaceElement ParentNamespace { get { return GetParent(LanguageElementType.Namespace) as Namespace; } }
		ITypeReferenceExpression ITypeElement.PrimaryAncestor { get { return PrimaryAncestorType; } }
		ITypeReferenceExpressionCollection ITypeElement.SecondaryAncestors { get { return SecondaryAncestorTypes; } }
		/// <summary>
		/// Type declarations of this model keep no attributes.
		/// </summary>
		IAttributeElementCollection IHasAttributes.Attributes { get { return new AttributeElementCollection(); } }
	}
	public partial class TypeParameter : ITypeParameter {
		ITypeParameterConstraintCollection ITypeParameter.Constraints { get { return Constraints; } }
	}
	public abstract partial class TypeParameterConstraint : ITypeParameterConstraint {
	}
	public partial class Attribute : IAttributeElement {
		IElement IAttributeElement.Qualifier { get { return Qualifier; } }
		IExpressionCollection IAttributeElement.Arguments { get { return Arguments; } }
	}
	#endregion

	#region Doc comments and generated code
	/// <summary>
	/// An XML doc comment: its nodes are the tags and texts between the comment markers.
	/// </summary>
	public class XmlDocComment : LanguageElement {
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlDocComment; } }
	}
	/// <summary>
	/// A tag of a doc comment; its attributes are detail nodes, its content the nodes.
	/// </summary>
	public class XmlDocElement : LanguageElement {
		public XmlDocElement(string name) : base(name) {
		}
		public void AddAttribute(XmlAttribute attribute) {
			AddDetailNode(attribute);
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlDocElement; } }
	}
	/// <summary>
	/// Text of a doc comment; the name is the text.
	/// </summary>
	public class XmlText : LanguageElement {
		public XmlText(string text) : base(text) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlText; } }
	}
	public class XmlAttribute : LanguageElement {
		public XmlAttribute(string name, string value) : base(name) {
			Value = value;
		}
		public string Value { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlAttribute; } }
	}
	/// <summary>
	/// Code given as text, written line by line at the place of the element.
	/// </summary>
	public class SnippetCodeElement : LanguageElement {
		public SnippetCodeElement(string code) {
			Code = code;
		}
		public string Code { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.SnippetCodeElement; } }
	}
	/// <summary>
	/// An expression given as text.
	/// </summary>
	public class SnippetExpression : Expression {
		public SnippetExpression(string code) : base(code) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.SnippetExpression; } }
	}
	/// <summary>
	/// Elements written one after another, with nothing of their own.
	/// </summary>
	public class ElementList : LanguageElement {
		public override LanguageElementType ElementType { get { return LanguageElementType.ElementList; } }
	}
	/// <summary>
	/// A constructor's call of another constructor before its body; the name is that of the
	/// called constructor, so a name other than the own type's calls the base type.
	/// </summary>
	public class ConstructorInitializer : LanguageElement {
		ExpressionCollection _Arguments = new ExpressionCollection();
		public ConstructorInitializer(string name) : base(name) {
		}
		public void AddArgument(Expression argument) {
			_Arguments.Add(argument);
			AddDetailNode(argument);
		}
		public ExpressionCollection Arguments { get { return _Arguments; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.ConstructorInitializer; } }
	}
	#endregion

	#region Expressions and statements
	public abstract partial class ExpressionWithArguments {
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			ExpressionWithArguments expression = source as ExpressionWithArguments;
			if (expression != null)
				_Arguments = ElementExtensions.CloneAllOf(expression, this, expression._Arguments, new ExpressionCollection());
		}
		public void AddArgument(Expression argument) {
			_Arguments.Add(argument);
			AddDetailNode(argument);
		}
	}
	public abstract partial class ReferenceExpressionBase {
		/// <summary>
		/// The clone gets a type argument list of its own.
		/// </summary>
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			ReferenceExpressionBase reference = source as ReferenceExpressionBase;
			if (reference == null)
				return;
			TypeArguments = ElementExtensions.CloneAllOf(reference, this, reference.TypeArguments, new TypeReferenceExpressionCollection());
		}
	}
	public partial class MethodReferenceExpression {
		public MethodReferenceExpression(Expression source, string name, SourceRange nameRange) : this(source, name) {
			NameRange = nameRange;
		}
	}
	public partial class TypeReferenceExpression {
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			base.CloneDataFrom(source, options);
			TypeReferenceExpression reference = source as TypeReferenceExpression;
			if (reference != null)
				BaseType = ElementExtensions.CloneOf(reference, this, reference.BaseType);
		}
		/// <summary>
		/// The type an array, nullable, pointer or reference type is made of; any other type gives
		/// itself.
		/// </summary>
		public TypeReferenceExpression GetElementType() {
			TypeReferenceExpression result = this;
			while (result.BaseType != null && (result.IsArrayType || result.IsNullable || result.TypeReferenceType != TypeReferenceType.None))
				result = result.BaseType;
			return result;
		}
		/// <summary>
		/// A type parameter of an enclosing generic element with this name, or else the type the
		/// registered resolver finds.
		/// </summary>
		public LanguageElement GetDeclaration() {
			for (LanguageElement scope = Parent; scope != null; scope = scope.Parent) {
				AccessSpecifiedElement element = scope as AccessSpecifiedElement;
				if (element == null || element.GenericModifier == null)
					continue;
				foreach (TypeParameter typeParameter in element.GenericModifier.TypeParameters)
					if (typeParameter != null && typeParameter.Name == Name)
						return typeParameter;
			}
			return this.Resolve(ParserServices.SourceTreeResolver) as LanguageElement;
		}
		public bool IsGeneric { get { return TypeArguments != null && TypeArguments.Count > 0; } }
	}
	public partial class MethodCall {
		public MethodCall() : this(null) {
		}
		public Expression Qualifier { get { return Source; } set { Source = value; } }
	}
	#endregion
}
