/*
 * Builds a lighter tree of named nodes that keep only a name, a LanguageElementType, a parent and
 * a list of children, with subclasses adding visibility, type parameters, constraints, parameters
 * or a type reference. Links between nodes are made in two separate steps: SetParent only records
 * the parent, so whoever builds the tree must also add the child to the parent's Children list.
 * Upward lookups walk the parent chain, and type references match purely by comparing name
 * strings, without resolving anything.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// A node of the lighter element tree that LighterElementConverter builds: name, kind, parent and
	/// children only.
	/// </summary>
	[Serializable]
	public class CommonElement : IElement {
		string _Name;
		LanguageElementType _ElementType;
		CommonElement _Parent;
		/// <summary>
		/// Children, CodeChildren and AllChildren all hand out this same list, so anything added
		/// through one of them shows up in the other two.
		/// </summary>
		IElementCollection _Children = new IElementCollection();
		public CommonElement(string name, LanguageElementType elementType) {
			_Name = name;
			_ElementType = elementType;
		}
		/// <summary>
		/// Only this side of the link is set; the parent's Children list is left untouched, and
		/// calling it again simply replaces the earlier parent.
		/// </summary>
		public void SetParent(CommonElement parent) {
			_Parent = parent;
		}
		/// <summary>
		/// The search starts at the parent, never at this element, and climbs until a node of the
		/// requested kind is found; for a chain method, class, namespace, asking the method for the
		/// namespace kind returns the namespace, and asking for a kind absent from the chain
		/// returns null.
		/// </summary>
		public IElement GetParent(LanguageElementType elementType) {
			CommonElement parent = _Parent;
			while (parent != null && parent._ElementType != elementType)
				parent = parent._Parent;
			return parent;
		}
		public string Name { get { return _Name; } }
		public LanguageElementType ElementType { get { return _ElementType; } }
		public CommonElement Parent { get { return _Parent; } }
		public IElementCollection Children { get { return _Children; } }
		public IElementCollection CodeChildren { get { return _Children; } }
		public IEnumerable<IElement> AllChildren { get { return _Children; } }
		/// <summary>
		/// The lighter tree keeps no positions.
		/// </summary>
		public TextRange FirstRange { get { return new TextRange(); } }
		public SourceRange FirstNameRange { get { return SourceRange.Empty; } }
		public bool IsFakeNode { get { return false; } }
	}
	[Serializable]
	public class CommonVisibilityElement : CommonElement {
		public CommonVisibilityElement(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public MemberVisibility Visibility { get; set; }
	}
	[Serializable]
	public class CommonElementWithTypeParameters : CommonVisibilityElement {
		/// <summary>
		/// One list per instance, filled by callers through the returned reference; entries keep
		/// the order in which they were added.
		/// </summary>
		List<CommonTypeParameter> _TypeParameters = new List<CommonTypeParameter>();
		public CommonElementWithTypeParameters(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public List<CommonTypeParameter> TypeParameters { get { return _TypeParameters; } }
	}
	[Serializable]
	public class CommonTypeDeclaration : CommonElementWithTypeParameters {
		public CommonTypeDeclaration(string name, LanguageElementType elementType) : base(name, elementType) {
		}
	}
	[Serializable]
	public class CommonTypeParameter : CommonElement {
		/// <summary>
		/// Constraints are kept in the order added; adding one does not set its parent.
		/// </summary>
		List<CommonConstraint> _Constraints = new List<CommonConstraint>();
		public CommonTypeParameter(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public List<CommonConstraint> Constraints { get { return _Constraints; } }
	}
	[Serializable]
	public class CommonConstraint : CommonElement {
		public CommonConstraint(string name, LanguageElementType elementType) : base(name, elementType) {
		}
	}
	/// <summary>
	/// A type reference of the lighter tree: the name only, compared as given by Is.
	/// </summary>
	[Serializable]
	public class CommonTypeReferenceElement : CommonElement, ITypeReferenceExpression {
		public CommonTypeReferenceElement(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		/// <summary>
		/// The comparison is exact and case-sensitive, so "String" does not match "System.String";
		/// the Type overload below tries both forms.
		/// </summary>
		public bool Is(string fullTypeName) {
			return Name == fullTypeName;
		}
		/// <summary>
		/// Only the simple Name of the type element is compared, so a reference stored under a full
		/// name will not match here; a null type gives false.
		/// </summary>
		public bool Is(ITypeElement type) {
			return type != null && Is(type.Name);
		}
		/// <summary>
		/// For typeof(string) the reference matches if its name is either "System.String" or
		/// "String"; a null Type gives false.
		/// </summary>
		public bool Is(Type type) {
			return type != null && (Is(type.FullName) || Is(type.Name));
		}
		/// <summary>
		/// The resolver is ignored; the result is the same plain name comparison as the
		/// one-argument overload.
		/// </summary>
		public bool Is(ISourceTreeResolver resolver, string fullTypeName) {
			return Is(fullTypeName);
		}
		public bool IsStatement { get { return false; } }
		public ITypeReferenceExpression BaseType { get { return null; } }
		public bool IsArrayType { get { return false; } }
		public int Rank { get { return 0; } }
		public bool IsPointerType { get { return false; } }
		public bool IsReferenceType { get { return false; } }
		public bool IsNullable { get { return false; } }
		public bool IsGeneric { get { return false; } }
		/// <summary>
		/// Callers get null here rather than an empty collection, so they must check before
		/// iterating.
		/// </summary>
		public ITypeReferenceExpressionCollection TypeArguments { get { return null; } }
	}
	[Serializable]
	public class CommonParameter : CommonElement {
		public CommonParameter(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public ITypeReferenceExpression Type { get; set; }
	}
	[Serializable]
	public class CommonField : CommonVisibilityElement {
		public CommonField(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public ITypeReferenceExpression Type { get; set; }
	}
	[Serializable]
	public class CommonAnonymousMethod : CommonElement, IParameterSetter {
		List<CommonParameter> _Parameters = new List<CommonParameter>();
		public CommonAnonymousMethod(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		/// <summary>
		/// Appends without setting the parameter's parent and without rejecting duplicates;
		/// CommonMethod and CommonMemberWithParameters below behave the same way.
		/// </summary>
		public void AddParameter(CommonParameter parameter) {
			_Parameters.Add(parameter);
		}
		public List<CommonParameter> Parameters { get { return _Parameters; } }
	}
	[Serializable]
	public class CommonMethod : CommonElementWithTypeParameters, IParameterSetter {
		List<CommonParameter> _Parameters = new List<CommonParameter>();
		public CommonMethod(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public void AddParameter(CommonParameter parameter) {
			_Parameters.Add(parameter);
		}
		public List<CommonParameter> Parameters { get { return _Parameters; } }
		public ITypeReferenceExpression Type { get; set; }
	}
	[Serializable]
	public class CommonMemberWithParameters : CommonVisibilityElement, IParameterSetter {
		List<CommonParameter> _Parameters = new List<CommonParameter>();
		public CommonMemberWithParameters(string name, LanguageElementType elementType) : base(name, elementType) {
		}
		public void AddParameter(CommonParameter parameter) {
			_Parameters.Add(parameter);
		}
		public List<CommonParameter> Parameters { get { return _Parameters; } }
		public ITypeReferenceExpression Type { get; set; }
	}
}

namespace DevExpress.CodeRush.SyntaxParser {
	/// <summary>
	/// Marks this namespace, which the code model files import; its types belong to the parser.
	/// </summary>
	internal static class NamespaceMarker {
	}
}

namespace DevExpress.CodeRush.StructuralParser.Coco {
	/// <summary>
	/// Base of a generated parser's error list: a language supplies the text for each syntax error
	/// code.
	/// </summary>
	public abstract class ParserErrorsBase {
		/// <summary>
		/// Each language's error list overrides this to map the numeric code n to its message text.
		/// </summary>
		protected abstract string GetSyntaxErrorText(int n);
	}
}
