using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// A position in a source file: line and column offset, both 1-based; the default (0, 0) is empty.
	/// </summary>
	[Serializable]
	public struct SourcePoint {
		public SourcePoint(int line, int offset) {
			Line = line;
			Offset = offset;
		}
		public readonly int Line;
		public readonly int Offset;
	}
	/// <summary>
	/// A range between two source points; a range whose both points are empty is empty.
	/// </summary>
	[Serializable]
	public struct SourceRange {
		public static readonly SourceRange Empty = new SourceRange();
		public SourceRange(SourcePoint start, SourcePoint end) {
			Start = start;
			End = end;
		}
		public SourceRange(int startLine, int startOffset, int endLine, int endOffset)
			: this(new SourcePoint(startLine, startOffset), new SourcePoint(endLine, endOffset)) {
		}
		public readonly SourcePoint Start;
		public readonly SourcePoint End;
		public bool IsEmpty { get { return Start.Line == 0 && Start.Offset == 0 && End.Line == 0 && End.Offset == 0; } }
	}
	/// <summary>
	/// The range of a whole element as the lite elements keep it; converts to and from SourceRange.
	/// </summary>
	[Serializable]
	public struct TextRange {
		public TextRange(SourcePoint start, SourcePoint end) {
			Start = start;
			End = end;
		}
		public readonly SourcePoint Start;
		public readonly SourcePoint End;
		public bool IsEmpty { get { return ((SourceRange)this).IsEmpty; } }
		public static implicit operator SourceRange(TextRange range) {
			return new SourceRange(range.Start, range.End);
		}
		public static implicit operator TextRange(SourceRange range) {
			return new TextRange(range.Start, range.End);
		}
	}
	/// <summary>
	/// Options passed through Clone and CloneDataFrom to every cloned child.
	/// </summary>
	public class ElementCloneOptions {
	}

	public class NodeList : List<LanguageElement> {
	}
	public class LanguageElementCollection : NodeList {
	}
	public class ExpressionCollection : List<Expression>, IExpressionCollection {
		IExpression IExpressionCollection.this[int index] { get { return this[index]; } }
	}
	public partial class TypeReferenceExpressionCollection : List<TypeReferenceExpression>, ITypeReferenceExpressionCollection {
		ITypeReferenceExpression ITypeReferenceExpressionCollection.this[int index] { get { return this[index]; } }
	}
	public class TypeParameterCollection : List<TypeParameter> {
	}
	public partial class TypeParameterConstraintCollection : List<TypeParameterConstraint> {
	}
	/// <summary>
	/// A collection of elements read through the element interfaces.
	/// </summary>
	public class IElementCollection : List<IElement> {
	}
	internal static class EmptyLiteElements {
		public static readonly IElementCollection EmptyIElementCollection = new IElementCollection();
	}

	/// <summary>
	/// Modifier flags of a member or type; the visibility is kept on the element itself.
	/// </summary>
	public partial class AccessSpecifiers {
		public bool IsDefaultVisibility { get; set; }
		public bool IsAbstract { get; set; }
		public bool IsNew { get; set; }
		public bool IsOverride { get; set; }
		public bool IsSealed { get; set; }
		public bool IsStatic { get; set; }
		public bool IsVirtual { get; set; }
		public bool IsExtern { get; set; }
		public bool IsReadOnly { get; set; }
	}
	/// <summary>
	/// The type parameter list of a generic type or method.
	/// </summary>
	public partial class GenericModifier {
		TypeParameterCollection _TypeParameters;
		public GenericModifier(TypeParameterCollection typeParameters) {
			_TypeParameters = typeParameters;
			if (typeParameters != null)
				foreach (TypeParameter typeParameter in typeParameters)
					AddNode(typeParameter);
		}
		public TypeParameterCollection TypeParameters { get { return _TypeParameters; } }
	}

	public partial interface ILanguageService {
		bool IsBuiltInType(string typeName);
		string GetSimpleTypeName(string typeName);
	}
	/// <summary>
	/// Services the host registers for the parser; none is registered until the host sets one.
	/// </summary>
	public static partial class ParserServices {
		public static ILanguageService LanguageService { get; set; }
		public static bool HasLanguageService { get { return LanguageService != null; } }
	}

	public enum MemberVisibility { None, Private, Protected, Internal, ProtectedFriend, Public }
	public enum MethodTypeEnum { Unknown, Method, Constructor, Destructor, Finalizer }
	public enum PrimitiveType { Unknown, String }
	public enum TypeReferenceType { None, PointerType, ReferenceType }
	public enum UnaryOperatorType { Unknown, Decrement, Increment, Negation, Positive, Not, Ref, OnesComplement, Pointer, Deref }
	public enum BinaryOperatorType { }
	public enum AssignmentOperatorType { }
	public enum LogicalOperator { }
	public enum RelationalOperator { }
	public enum ContinueKind { None, Do, For, While }
	public enum ArgumentDirection { In, Out, Ref, ParamArray }
	public enum TypeParameterDirection { }
	public enum OrderingDirection { }
	public enum CollectionType { Lite }
	public enum ImageListOneIndexes { GenericNull, Namespace }
	public enum ImageListTwoIndexes { This }
}
