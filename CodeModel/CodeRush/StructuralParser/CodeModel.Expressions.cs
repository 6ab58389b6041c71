/*
 * Models expressions for the same code model: references, calls, object and array creation,
 * operators, casts, literals and query clauses, each an Expression subclass that reports its own
 * ElementType. Most parts are stored in typed properties set by constructors or setters and are
 * not attached to the tree. List parts are appended through Add* methods, most of them built on
 * LanguageElement.AddRange, which skips a null collection. Only type arguments, an array's base
 * type and anonymous-method parameters also become detail nodes, which gives them this expression
 * as parent and makes them reachable through AllChildren. JoinExpressionBase is the only class
 * here with its own clone step; it rebuilds its parts after the base clone.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	public abstract class Expression : LanguageElement, IExpression {
		protected Expression() {
		}
		protected Expression(string name) : base(name) {
		}
		/// <summary>
		/// True when the expression stands alone as a statement.
		/// </summary>
		public bool IsStatement { get; set; }
	}
	/// <summary>
	/// An expression with two operands.
	/// </summary>
	public abstract class BinaryExpressionBase : Expression {
		/// <summary>
		/// Operands are only referenced, not attached as nodes, so neither their Parent nor this
		/// expression's Nodes changes; either side may be null, since nothing checks it.
		/// </summary>
		protected BinaryExpressionBase(Expression leftSide, Expression rightSide) {
			LeftSide = leftSide;
			RightSide = rightSide;
		}
		public Expression LeftSide { get; set; }
		public Expression RightSide { get; set; }
	}
	/// <summary>
	/// An expression with one operand.
	/// </summary>
	public abstract class UnaryExpressionBase : Expression {
		/// <summary>
		/// As in the binary base, the operand is only referenced, and the public setter lets it be
		/// filled after construction, as ReDimExpression does.
		/// </summary>
		protected UnaryExpressionBase(Expression expression) {
			Expression = expression;
		}
		public Expression Expression { get; set; }
	}
	/// <summary>
	/// A cast of a target expression to a type.
	/// </summary>
	public abstract class CastExpressionBase : Expression {
		/// <summary>
		/// Type and target are fixed at construction; their private setters leave no way to change
		/// them afterwards.
		/// </summary>
		protected CastExpressionBase(TypeReferenceExpression typeReference, Expression target) {
			TypeReference = typeReference;
			Target = target;
		}
		public TypeReferenceExpression TypeReference { get; private set; }
		public Expression Target { get; private set; }
	}
	/// <summary>
	/// An expression that takes an argument list.
	/// </summary>
	public abstract partial class ExpressionWithArguments : Expression {
		ExpressionCollection _Arguments = new ExpressionCollection();
		/// <summary>
		/// Appends in order; a null collection adds nothing, and the arguments get no parent link
		/// from this call.
		/// </summary>
		public void AddArguments(ExpressionCollection arguments) {
			AddRange(_Arguments, arguments);
		}
		public ExpressionCollection Arguments { get { return _Arguments; } }
	}

	#region References
	/// <summary>
	/// A named reference with an optional qualifier and type arguments.
	/// </summary>
	public abstract partial class ReferenceExpressionBase : Expression {
		protected ReferenceExpressionBase() {
		}
		protected ReferenceExpressionBase(string name) : base(name) {
		}
		/// <summary>
		/// TypeArguments stays null until the first argument is added, so readers must handle null;
		/// after that, each argument goes into both the list and the detail nodes, in the same
		/// order.
		/// </summary>
		public void AddTypeArgument(TypeReferenceExpression typeArgument) {
			if (TypeArguments == null)
				TypeArguments = new TypeReferenceExpressionCollection();
			TypeArguments.Add(typeArgument);
			// The detail-node copy is what makes the argument reachable through AllChildren and
			// sets its Parent to this reference.
			AddDetailNode(typeArgument);
		}
		public Expression NameQualifier { get; set; }
		public TypeReferenceExpressionCollection TypeArguments { get; set; }
	}
	public class ElementReferenceExpression : ReferenceExpressionBase {
		protected ElementReferenceExpression() {
		}
		public ElementReferenceExpression(string name) : base(name) {
		}
		public bool IsModified { get; set; }
		public bool IsMulOperator { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ElementReferenceExpression; } }
	}
	public class AggregateElementReferenceExpression : ElementReferenceExpression {
		public AggregateElementReferenceExpression() {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AggregateElementReferenceExpression; } }
	}
	/// <summary>
	/// A reference with a source before it, such as "a.b"; the name range is that of the name.
	/// </summary>
	public class QualifiedElementReference : ElementReferenceExpression {
		/// <summary>
		/// NameRange covers only the name after the source, while Range stays at its default until
		/// SetRange is called.
		/// </summary>
		public QualifiedElementReference(Expression source, string name, SourceRange nameRange) : base(name) {
			Source = source;
			NameRange = nameRange;
		}
		public Expression Source { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.QualifiedElementReferenceExpression; } }
	}
	public class CppQualifiedElementReference : QualifiedElementReference {
		public CppQualifiedElementReference(Expression source, string name, SourceRange nameRange) : base(source, name, nameRange) {
		}
	}
	public class PointerElementReference : QualifiedElementReference {
		public PointerElementReference(Expression source, string name, SourceRange nameRange) : base(source, name, nameRange) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.PointerElementReferenceExpression; } }
	}
	public class QualifiedNestedReference : QualifiedElementReference {
		/// <summary>
		/// Like the other qualified kinds, it differs from QualifiedElementReference only in its
		/// ElementType; CppQualifiedElementReference keeps the base value.
		/// </summary>
		public QualifiedNestedReference(Expression source, string name, SourceRange nameRange) : base(source, name, nameRange) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.QualifiedNestedReference; } }
	}
	public class XmlAttributeReferenceExpression : QualifiedElementReference {
		public XmlAttributeReferenceExpression(Expression source, string name, SourceRange nameRange) : base(source, name, nameRange) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlAttributeReferenceExpression; } }
	}
	public class XmlElementReferenceExpression : QualifiedElementReference {
		public XmlElementReferenceExpression(Expression source, string name, SourceRange nameRange) : base(source, name, nameRange) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlElementReferenceExpression; } }
	}
	/// <summary>
	/// A reference with a type character, such as VB's "name$".
	/// </summary>
	public class TypedElementReferenceExpression : ElementReferenceExpression {
		/// <summary>
		/// The type character is kept apart from the name; only NameRange is set here, not Range.
		/// </summary>
		public TypedElementReferenceExpression(string name, char typeCharacter, SourceRange nameRange) : base(name) {
			TypeCharacter = typeCharacter;
			NameRange = nameRange;
		}
		public char TypeCharacter { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypedElementReference; } }
	}
	public class QualifiedAliasExpression : ElementReferenceExpression {
		public QualifiedAliasExpression(string name) : base(name) {
		}
		public bool IsGlobal { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.QualifiedAliasExpression; } }
	}
	public partial class MethodReferenceExpression : ReferenceExpressionBase {
		/// <summary>
		/// The source is held as a plain reference with a private setter, fixed at construction.
		/// </summary>
		public MethodReferenceExpression(Expression source, string name) : base(name) {
			Source = source;
		}
		public Expression Source { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.MethodReferenceExpression; } }
	}
	/// <summary>
	/// A reference to a type. An array type wraps its element type (the base type) with a rank.
	/// </summary>
	public partial class TypeReferenceExpression : ReferenceExpressionBase, ITypeReferenceExpression {
		protected TypeReferenceExpression() {
		}
		public TypeReferenceExpression(string name) : base(name) {
		}
		/// <summary>
		/// The name is copied from the base type, so an array type and its element type share one
		/// name: new TypeReferenceExpression(intRef, 1) takes intRef's Name, has BaseType intRef
		/// and Rank 1, and reports IsArrayType true. A null base gives a null name, and no detail
		/// node is added.
		/// </summary>
		public TypeReferenceExpression(TypeReferenceExpression baseType, int rank) : base(baseType != null ? baseType.Name : null) {
			SetBaseTypeAfterCreation(baseType);
			Rank = rank;
		}
		/// <summary>
		/// Can also be called after construction; each call replaces BaseType and appends the new
		/// base to the detail nodes.
		/// </summary>
		public void SetBaseTypeAfterCreation(TypeReferenceExpression baseType) {
			BaseType = baseType;
			AddDetailNode(baseType);
		}
		/// <summary>
		/// A plain ordinal comparison with Name, so "System.Int32" and "int" do not match each
		/// other.
		/// </summary>
		public bool Is(string fullTypeName) {
			return Name == fullTypeName;
		}
		/// <summary>
		/// A null type gives false; otherwise only the type's Name is compared.
		/// </summary>
		public bool Is(ITypeElement type) {
			return type != null && Is(type.Name);
		}
		/// <summary>
		/// Accepts either the full or the short CLR name: typeof(System.String) matches a Name of
		/// "System.String" or of "String". A null type gives false.
		/// </summary>
		public bool Is(Type type) {
			return type != null && (Is(type.FullName) || Is(type.Name));
		}
		/// <summary>
		/// The resolver is not used; the result is the same plain name comparison.
		/// </summary>
		public bool Is(ISourceTreeResolver resolver, string fullTypeName) {
			return Is(fullTypeName);
		}
		public TypeReferenceExpression BaseType { get; private set; }
		public int Rank { get; private set; }
		/// <summary>
		/// A Rank of 0, the default, means a non-array type.
		/// </summary>
		public bool IsArrayType { get { return Rank > 0; } }
		public TypeReferenceType TypeReferenceType { get; set; }
		public bool IsNullable { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeReferenceExpression; } }

		#region ITypeReferenceExpression Members
		ITypeReferenceExpression ITypeReferenceExpression.BaseType { get { return BaseType; } }
		/// <summary>
		/// Both flags are read from TypeReferenceType, so at most one of them can be true.
		/// </summary>
		bool ITypeReferenceExpression.IsPointerType { get { return TypeReferenceType == TypeReferenceType.PointerType; } }
		bool ITypeReferenceExpression.IsReferenceType { get { return TypeReferenceType == TypeReferenceType.ReferenceType; } }
		ITypeReferenceExpressionCollection ITypeReferenceExpression.TypeArguments { get { return TypeArguments; } }
		#endregion
	}
	public class ParenthesizedTypeReferenceExpression : TypeReferenceExpression {
		/// <summary>
		/// Created without a name; the inner expression is assigned to Expression afterwards.
		/// </summary>
		public ParenthesizedTypeReferenceExpression() {
		}
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ParenthesizedTypeReferenceExpression; } }
	}
	public class ThisReferenceExpression : Expression {
		public override LanguageElementType ElementType { get { return LanguageElementType.ThisReferenceExpression; } }
	}
	public class MyClassExpression : ThisReferenceExpression {
		public override LanguageElementType ElementType { get { return LanguageElementType.MyClassExpression; } }
	}
	public class BaseReferenceExpression : Expression {
		public override LanguageElementType ElementType { get { return LanguageElementType.BaseReferenceExpression; } }
	}
	#endregion

	#region Calls and creation
	public class MethodCallExpression : ExpressionWithArguments {
		/// <summary>
		/// The called expression is held as a plain reference, fixed at construction.
		/// </summary>
		public MethodCallExpression(Expression source) {
			Source = source;
		}
		public Expression Source { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.MethodCallExpression; } }
	}
	public class AggregateMethodCallExpression : MethodCallExpression {
		/// <summary>
		/// The source must itself be a MethodCallExpression, so one call wraps another.
		/// </summary>
		public AggregateMethodCallExpression(MethodCallExpression source) : base(source) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AggregateMethodCallExpression; } }
	}
	public class GetXmlNamespaceOperator : MethodCallExpression {
		/// <summary>
		/// Passes a null source, and the private setter keeps Source null for this operator.
		/// </summary>
		public GetXmlNamespaceOperator() : base(null) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.GetXmlNamespaceOperator; } }
	}
	public class IndexerExpression : ExpressionWithArguments {
		/// <summary>
		/// The indexed expression is fixed here; the index arguments come through AddArguments.
		/// </summary>
		public IndexerExpression(Expression source) {
			Source = source;
		}
		public Expression Source { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.IndexerExpression; } }
	}
	public class ShortInitializeExpression : ExpressionWithArguments {
		/// <summary>
		/// Has an argument list but no source or type of its own.
		/// </summary>
		public override LanguageElementType ElementType { get { return LanguageElementType.ShortInitializeExpression; } }
	}
	public class ObjectCreationExpression : ExpressionWithArguments {
		/// <summary>
		/// ObjectType is fixed here, while ObjectInitializer is set separately and stays null when
		/// no initializer is assigned.
		/// </summary>
		public ObjectCreationExpression(TypeReferenceExpression objectType) {
			ObjectType = objectType;
		}
		public TypeReferenceExpression ObjectType { get; private set; }
		public ObjectInitializerExpression ObjectInitializer { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ObjectCreationExpression; } }
	}
	public class ObjectInitializerExpression : Expression {
		ExpressionCollection _Initializers = new ExpressionCollection();
		/// <summary>
		/// Same append rule as the argument lists: null adds nothing, order is kept, and no parent
		/// is set.
		/// </summary>
		public void AddInitializers(ExpressionCollection initializers) {
			AddRange(_Initializers, initializers);
		}
		public ExpressionCollection Initializers { get { return _Initializers; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.ObjectInitializerExpression; } }
	}
	public class ObjectCollectionInitializer : ObjectInitializerExpression {
		/// <summary>
		/// Shares the Initializers list with its base, as ArrayInitializerExpression does; the
		/// kinds differ only in ElementType.
		/// </summary>
		public override LanguageElementType ElementType { get { return LanguageElementType.CollectionInitializerExpression; } }
	}
	public class ArrayInitializerExpression : ObjectInitializerExpression {
		public override LanguageElementType ElementType { get { return LanguageElementType.ArrayInitializerExpression; } }
	}
	public class ArrayCreateExpression : Expression {
		/// <summary>
		/// All three parts are fixed at construction, and any of them may be null because nothing
		/// is checked.
		/// </summary>
		public ArrayCreateExpression(TypeReferenceExpression baseType, ExpressionCollection dimensions, ArrayInitializerExpression initializer) {
			BaseType = baseType;
			Dimensions = dimensions;
			Initializer = initializer;
		}
		public TypeReferenceExpression BaseType { get; private set; }
		public ExpressionCollection Dimensions { get; private set; }
		public ArrayInitializerExpression Initializer { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ArrayCreateExpression; } }
	}
	public class MemberInitializerExpression : Expression {
		/// <summary>
		/// The member name becomes the element's Name, and Value holds the assigned expression.
		/// </summary>
		public MemberInitializerExpression(string name, Expression value) : base(name) {
			Value = value;
		}
		public Expression Value { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.MemberInitializerExpression; } }
	}
	/// <summary>
	/// An anonymous method; lambdas derive from it.
	/// </summary>
	public class AnonymousMethodExpression : Expression {
		LanguageElementCollection _Parameters = new LanguageElementCollection();
		/// <summary>
		/// Parameters go both into the Parameters list and into the detail nodes, so they show in
		/// AllChildren with this expression as parent; a null collection adds to neither, since
		/// both calls skip null.
		/// </summary>
		public void AddParameters(LanguageElementCollection parameters) {
			AddRange(_Parameters, parameters);
			AddDetailNodes(parameters);
		}
		public LanguageElementCollection Parameters { get { return _Parameters; } }
		public bool IsAsynchronous { get; set; }
		public bool ParameterListOmitted { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.AnonymousMethodExpression; } }
	}
	public class LambdaExpression : AnonymousMethodExpression {
		public override LanguageElementType ElementType { get { return LanguageElementType.LambdaExpression; } }
	}
	public class LambdaFunctionExpression : AnonymousMethodExpression {
		/// <summary>
		/// The only writer of Type; the type is not attached as a detail node.
		/// </summary>
		public void SetType(TypeReferenceExpression type) {
			Type = type;
		}
		public TypeReferenceExpression Type { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.LambdaFunctionExpression; } }
	}
	#endregion

	#region Operators
	public class AssignmentExpression : BinaryExpressionBase {
		/// <summary>
		/// OperatorText keeps the operator as written, while AssignmentOperator is a separate
		/// property that this constructor leaves at its default.
		/// </summary>
		public AssignmentExpression(Expression leftSide, string operatorText, Expression rightSide) : base(leftSide, rightSide) {
			OperatorText = operatorText;
		}
		public string OperatorText { get; private set; }
		public AssignmentOperatorType AssignmentOperator { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.AssignmentExpression; } }
	}
	public class AttributeVariableInitializer : BinaryExpressionBase {
		/// <summary>
		/// Both sides start null and are filled later through the LeftSide and RightSide setters.
		/// </summary>
		public AttributeVariableInitializer() : base(null, null) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AttributeVariableInitializer; } }
	}
	public class BinaryOperatorExpression : BinaryExpressionBase {
		public BinaryOperatorExpression(Expression leftSide, Expression rightSide) : base(leftSide, rightSide) {
		}
		/// <summary>
		/// Left at the enum default until it is set after construction.
		/// </summary>
		public BinaryOperatorType BinaryOperator { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.BinaryOperatorExpression; } }
	}
	public class EqualsExpression : BinaryExpressionBase {
		public EqualsExpression(Expression leftSide, Expression rightSide) : base(leftSide, rightSide) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.EqualsExpression; } }
	}
	public class LogicalOperation : BinaryExpressionBase {
		/// <summary>
		/// The operator is fixed at construction, unlike BinaryOperatorExpression, whose operator
		/// is set afterwards.
		/// </summary>
		public LogicalOperation(Expression leftSide, LogicalOperator logicalOperator, Expression rightSide) : base(leftSide, rightSide) {
			LogicalOperator = logicalOperator;
		}
		public LogicalOperator LogicalOperator { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.LogicalOperation; } }
	}
	public class RelationalOperation : BinaryExpressionBase {
		public RelationalOperation(Expression leftSide, RelationalOperator relationalOperator, Expression rightSide) : base(leftSide, rightSide) {
			RelationalOperator = relationalOperator;
		}
		/// <summary>
		/// The operator is fixed at construction and sits between the two operands.
		/// </summary>
		public RelationalOperator RelationalOperator { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.RelationalOperation; } }
	}
	/// <summary>
	/// Kept apart from IsNot, TypeCheck and EqualsExpression only by ElementType; the operands are
	/// stored the same way.
	/// </summary>
	public class Is : BinaryExpressionBase {
		public Is(Expression leftSide, Expression rightSide) : base(leftSide, rightSide) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.IsExpression; } }
	}
	public class IsNot : BinaryExpressionBase {
		public IsNot(Expression leftSide, Expression rightSide) : base(leftSide, rightSide) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.IsNotExpression; } }
	}
	public class NullCoalescingExpression : BinaryExpressionBase {
		public NullCoalescingExpression(Expression leftSide, Expression rightSide) : base(leftSide, rightSide) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.NullCoalescingExpression; } }
	}
	public class TypeCheck : BinaryExpressionBase {
		/// <summary>
		/// The right side is typed as Expression rather than TypeReferenceExpression, so any
		/// expression can stand as the checked type.
		/// </summary>
		public TypeCheck(Expression leftSide, Expression rightSide) : base(leftSide, rightSide) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeCheckExpression; } }
	}
	public class ConditionalTypeCast : BinaryExpressionBase {
		/// <summary>
		/// The target goes to LeftSide and the type to RightSide, so code reading the cast type
		/// must use RightSide.
		/// </summary>
		public ConditionalTypeCast(Expression target, Expression typeReference) : base(target, typeReference) {
		}
		public bool IsIfOperator { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ConditionalTypeCast; } }
	}
	public class ConditionalExpression : Expression {
		public ConditionalExpression(Expression condition, Expression trueExpression, Expression falseExpression) {
			Condition = condition;
			TrueExpression = trueExpression;
			FalseExpression = falseExpression;
		}
		public Expression Condition { get; private set; }
		public Expression TrueExpression { get; private set; }
		public Expression FalseExpression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ConditionalExpression; } }
	}
	public class IfOperatorExpression : Expression {
		/// <summary>
		/// Unlike ConditionalExpression, there is no true branch: only a condition and the value
		/// used when it fails.
		/// </summary>
		public IfOperatorExpression(Expression condition, Expression falseExpression) {
			Condition = condition;
			FalseExpression = falseExpression;
		}
		public Expression Condition { get; private set; }
		public Expression FalseExpression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.IfOperatorExpression; } }
	}
	public class AddressOfExpression : UnaryExpressionBase {
		public AddressOfExpression(Expression expression) : base(expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AddressOfExpression; } }
	}
	public class ArgumentDirectionExpression : UnaryExpressionBase {
		/// <summary>
		/// The direction is fixed at construction and the marked expression is the unary operand.
		/// </summary>
		public ArgumentDirectionExpression(ArgumentDirection direction, Expression expression) : base(expression) {
			Direction = direction;
		}
		public ArgumentDirection Direction { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ArgumentDirectionExpression; } }
	}
	public class CheckedExpression : UnaryExpressionBase {
		public CheckedExpression(Expression expression) : base(expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.CheckedExpression; } }
	}
	public class UncheckedExpression : UnaryExpressionBase {
		public UncheckedExpression(Expression expression) : base(expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.UncheckedExpression; } }
	}
	public class ParenthesizedExpression : UnaryExpressionBase {
		public ParenthesizedExpression(Expression expression) : base(expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.ParenthesizedExpression; } }
	}
	public class AwaitExpression : UnaryExpressionBase {
		public AwaitExpression(Expression expression) : base(expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AwaitExpression; } }
	}
	public class DeleteExpression : UnaryExpressionBase {
		public DeleteExpression(Expression expression) : base(expression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.DeleteExpression; } }
	}
	public class SizeOfExpression : UnaryExpressionBase {
		/// <summary>
		/// The type is stored as the unary operand, so it is read back through Expression.
		/// </summary>
		public SizeOfExpression(Expression typeReference) : base(typeReference) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.SizeOfExpression; } }
	}
	public class ReDimExpression : UnaryExpressionBase {
		LanguageElementCollection _Modifiers = new LanguageElementCollection();
		/// <summary>
		/// Starts with a null operand that can be set through Expression; the modifiers are
		/// appended separately and get no parent.
		/// </summary>
		public ReDimExpression() : base(null) {
		}
		public void AddModifiers(LanguageElementCollection modifiers) {
			AddRange(_Modifiers, modifiers);
		}
		public LanguageElementCollection Modifiers { get { return _Modifiers; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.ReDimExpression; } }
	}
	/// <summary>
	/// A prefix or postfix operator applied to one operand.
	/// </summary>
	public class UnaryOperatorExpression : UnaryExpressionBase {
		/// <summary>
		/// IsPostOperator separates the postfix form (true) from the prefix form (false);
		/// OperatorText is optional and set later.
		/// </summary>
		public UnaryOperatorExpression(UnaryOperatorType unaryOperator, Expression expression, bool isPostOperator) : base(expression) {
			UnaryOperator = unaryOperator;
			IsPostOperator = isPostOperator;
		}
		public UnaryOperatorType UnaryOperator { get; private set; }
		public bool IsPostOperator { get; private set; }
		public string OperatorText { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.UnaryOperatorExpression; } }
	}
	public class UnaryIncrement : UnaryOperatorExpression {
		/// <summary>
		/// The operator type is fixed to Increment, so only the position and the operand vary.
		/// </summary>
		public UnaryIncrement(Expression expression, bool isPostOperator) : base(UnaryOperatorType.Increment, expression, isPostOperator) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.UnaryIncrement; } }
	}
	public class UnaryDecrement : UnaryOperatorExpression {
		public UnaryDecrement(Expression expression, bool isPostOperator) : base(UnaryOperatorType.Decrement, expression, isPostOperator) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.UnaryDecrement; } }
	}
	public class LogicalInversion : UnaryOperatorExpression {
		/// <summary>
		/// LogicalInversion still takes an isPostOperator argument and passes it through unchanged.
		/// </summary>
		public LogicalInversion(Expression expression, bool isPostOperator) : base(UnaryOperatorType.Not, expression, isPostOperator) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.LogicalInversion; } }
	}
	/// <summary>
	/// TypeCastExpression, CastTargetExpression, CTypeExpression and DirectCastExpression share the
	/// CastExpressionBase storage and differ only in ElementType.
	/// </summary>
	public class TypeCastExpression : CastExpressionBase {
		public TypeCastExpression(TypeReferenceExpression typeReference, Expression target) : base(typeReference, target) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeCastExpression; } }
	}
	public class CastTargetExpression : CastExpressionBase {
		public CastTargetExpression(TypeReferenceExpression typeReference, Expression target) : base(typeReference, target) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.CastTargetExpression; } }
	}
	public class CTypeExpression : CastExpressionBase {
		public CTypeExpression(TypeReferenceExpression typeReference, Expression target) : base(typeReference, target) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.CTypeExpression; } }
	}
	public class DirectCastExpression : CastExpressionBase {
		public DirectCastExpression(TypeReferenceExpression typeReference, Expression target) : base(typeReference, target) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.DirectCastExpression; } }
	}
	public class TypeOfIsExpression : UnaryExpressionBase {
		/// <summary>
		/// The tested expression is the unary operand, while the type is kept in its own fixed
		/// property.
		/// </summary>
		public TypeOfIsExpression(Expression expression, TypeReferenceExpression typeReference) : base(expression) {
			TypeReference = typeReference;
		}
		public TypeReferenceExpression TypeReference { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeOfIsExpression; } }
	}
	public class TypeOfExpression : Expression {
		/// <summary>
		/// The type reference is fixed at construction and held as a plain reference, not a detail
		/// node, as in DefaultValueExpression.
		/// </summary>
		public TypeOfExpression(TypeReferenceExpression typeReference) {
			TypeReference = typeReference;
		}
		public TypeReferenceExpression TypeReference { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeOfExpression; } }
	}
	public class DefaultValueExpression : Expression {
		public DefaultValueExpression(TypeReferenceExpression typeReference) {
			TypeReference = typeReference;
		}
		public TypeReferenceExpression TypeReference { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.DefaultValueExpression; } }
	}
	#endregion

	#region Other expressions
	/// <summary>
	/// A literal; its name is the literal text.
	/// </summary>
	public class PrimitiveExpression : Expression {
		/// <summary>
		/// The literal text becomes Name and its range is set at once; PrimitiveValue and
		/// PrimitiveType stay null and default until they are set separately.
		/// </summary>
		public PrimitiveExpression(string text, SourceRange range) : base(text) {
			SetRange(range);
		}
		public object PrimitiveValue { get; set; }
		public PrimitiveType PrimitiveType { get; set; }
		public bool IsVerbatimStringLiteral { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.PrimitiveExpression; } }
	}
	public class MemberAccessExpression : Expression {
		public override LanguageElementType ElementType { get { return LanguageElementType.MemberAccessExpression; } }
	}
	public class EmptyArgumentExpression : Expression {
		public override LanguageElementType ElementType { get { return LanguageElementType.EmptyArgumentExpression; } }
	}
	public class XmlExpression : Expression {
		public override LanguageElementType ElementType { get { return LanguageElementType.XmlExpression; } }
	}
	public class ComplexExpression : Expression {
		ExpressionCollection _Expressions = new ExpressionCollection();
		/// <summary>
		/// Appends in order and ignores a null collection, like the other list appenders.
		/// </summary>
		public void AddExpressions(ExpressionCollection expressions) {
			AddRange(_Expressions, expressions);
		}
		public ExpressionCollection Expressions { get { return _Expressions; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.ComplexExpression; } }
	}
	#endregion

	#region Query expressions
	/// <summary>
	/// A query clause made of lists of parts; each Add* method appends to one list.
	/// </summary>
	public abstract class QueryExpressionBase : Expression {
	}
	/// <summary>
	/// Holds three independent lists; each Add* call appends only to its own list, so calls to
	/// different lists can come in any order, while order within a list is kept.
	/// </summary>
	public class AggregateExpression : QueryExpressionBase {
		ExpressionCollection _InExpressions = new ExpressionCollection();
		ExpressionCollection _QueryOperators = new ExpressionCollection();
		LanguageElementCollection _IntoElements = new LanguageElementCollection();
		public void AddInExpressions(ExpressionCollection expressions) { AddRange(_InExpressions, expressions); }
		public void AddQueryOperators(ExpressionCollection expressions) { AddRange(_QueryOperators, expressions); }
		public void AddIntoElements(LanguageElementCollection elements) { AddRange(_IntoElements, elements); }
		public ExpressionCollection InExpressions { get { return _InExpressions; } }
		public ExpressionCollection QueryOperators { get { return _QueryOperators; } }
		public LanguageElementCollection IntoElements { get { return _IntoElements; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.AggregateExpression; } }
	}
	public class FromExpression : QueryExpressionBase {
		ExpressionCollection _InExpressions = new ExpressionCollection();
		public void AddInExpressions(ExpressionCollection expressions) { AddRange(_InExpressions, expressions); }
		public ExpressionCollection InExpressions { get { return _InExpressions; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.FromExpression; } }
	}
	/// <summary>
	/// "x in source" of a query: the range variable and its source.
	/// </summary>
	public class InExpression : QueryExpressionBase, IInExpression {
		/// <summary>
		/// The range variable and its source are fixed at construction, and the interface view
		/// below returns these same objects.
		/// </summary>
		public InExpression(QueryIdent queryIdent, Expression expression) {
			QueryIdent = queryIdent;
			Expression = expression;
		}
		public QueryIdent QueryIdent { get; private set; }
		public Expression Expression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.InExpression; } }
		IElement IInExpression.QueryIdent { get { return QueryIdent; } }
		IExpression IInExpression.Expression { get { return Expression; } }
	}
	public abstract class JoinExpressionBase : QueryExpressionBase {
		ExpressionCollection _JoinExpressions = new ExpressionCollection();
		ExpressionCollection _EqualsExpressions = new ExpressionCollection();
		/// <summary>
		/// Besides this method, only CloneDataFrom replaces InExpression.
		/// </summary>
		public void SetInExpression(InExpression inExpression) { InExpression = inExpression; }
		public void AddJoinExpressions(ExpressionCollection expressions) { AddRange(_JoinExpressions, expressions); }
		public void AddEqualsExpressions(ExpressionCollection expressions) { AddRange(_EqualsExpressions, expressions); }
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			// The base runs first so that name, ranges and nodes are rebuilt; the member-wise copy
			// still left InExpression and both lists pointing at the source's objects.
			base.CloneDataFrom(source, options);
			JoinExpressionBase join = source as JoinExpressionBase;
			if (join == null)
				return;
			// ElementExtensions.CloneOf is given the source, this clone and the part, and its
			// result replaces the shared reference.
			InExpression = ElementExtensions.CloneOf(join, this, join.InExpression);
			// A new ExpressionCollection is passed as the target so that the clone stops sharing
			// the source's list.
			_JoinExpressions = ElementExtensions.CloneAllOf(join, this, join._JoinExpressions, new ExpressionCollection());
			_EqualsExpressions = ElementExtensions.CloneAllOf(join, this, join._EqualsExpressions, new ExpressionCollection());
		}
		public InExpression InExpression { get; private set; }
		public ExpressionCollection JoinExpressions { get { return _JoinExpressions; } }
		public ExpressionCollection EqualsExpressions { get { return _EqualsExpressions; } }
	}
	public class JoinIntoExpression : JoinExpressionBase {
		LanguageElementCollection _IntoElements = new LanguageElementCollection();
		public void AddIntoElements(LanguageElementCollection elements) { AddRange(_IntoElements, elements); }
		public LanguageElementCollection IntoElements { get { return _IntoElements; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.JoinIntoExpression; } }
	}
	public class QueryExpression : QueryExpressionBase {
		/// <summary>
		/// Translation and IsTranslation are independent settings; nothing here keeps them in step.
		/// </summary>
		public Expression Translation { get; set; }
		public bool IsTranslation { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.QueryExpression; } }
	}
	public class LetExpression : QueryExpressionBase {
		LanguageElementCollection _Declarations = new LanguageElementCollection();
		public void AddDeclarations(LanguageElementCollection declarations) { AddRange(_Declarations, declarations); }
		public LanguageElementCollection Declarations { get { return _Declarations; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.LetExpression; } }
	}
	public class WhereExpression : QueryExpressionBase {
		/// <summary>
		/// The clause is fixed at construction and held only as a reference.
		/// </summary>
		public WhereExpression(Expression whereClause) {
			WhereClause = whereClause;
		}
		public Expression WhereClause { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.WhereExpression; } }
	}
	public class OrderingExpression : QueryExpressionBase {
		/// <summary>
		/// Holds one ordering key together with its direction; OrderByExpression collects these in
		/// Orderings.
		/// </summary>
		public OrderingExpression(OrderingDirection order, Expression ordering) {
			Order = order;
			Ordering = ordering;
		}
		public OrderingDirection Order { get; private set; }
		public Expression Ordering { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.OrderingExpression; } }
	}
	public class OrderByExpression : QueryExpressionBase {
		LanguageElementCollection _Orderings = new LanguageElementCollection();
		/// <summary>
		/// Takes IElement items and stores them through an as-cast, so an item that is not a
		/// LanguageElement is stored as null; a null sequence adds nothing.
		/// </summary>
		public void AddOrderings(IEnumerable<IElement> orderings) {
			if (orderings != null)
				foreach (IElement ordering in orderings)
					_Orderings.Add(ordering as LanguageElement);
		}
		public LanguageElementCollection Orderings { get { return _Orderings; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.OrderByExpression; } }
	}
	public class SelectExpression : QueryExpressionBase {
		LanguageElementCollection _ReturnedElements = new LanguageElementCollection();
		public void AddReturnedElements(LanguageElementCollection elements) { AddRange(_ReturnedElements, elements); }
		public LanguageElementCollection ReturnedElements { get { return _ReturnedElements; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.SelectExpression; } }
	}
	public class IntoExpression : QueryExpressionBase {
		/// <summary>
		/// The target identifier is fixed at construction.
		/// </summary>
		public IntoExpression(QueryIdent intoTarget) {
			IntoTarget = intoTarget;
		}
		public QueryIdent IntoTarget { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.IntoExpression; } }
	}
	public class GroupByExpression : QueryExpressionBase {
		LanguageElementCollection _GroupElements = new LanguageElementCollection();
		LanguageElementCollection _ByElements = new LanguageElementCollection();
		LanguageElementCollection _IntoElements = new LanguageElementCollection();
		/// <summary>
		/// The group, by and into parts are three separate lists, each filled only by its own Add*
		/// call, in the order given.
		/// </summary>
		public void AddGroupElements(LanguageElementCollection elements) { AddRange(_GroupElements, elements); }
		public void AddByElements(LanguageElementCollection elements) { AddRange(_ByElements, elements); }
		public void AddIntoElements(LanguageElementCollection elements) { AddRange(_IntoElements, elements); }
		public LanguageElementCollection GroupElements { get { return _GroupElements; } }
		public LanguageElementCollection ByElements { get { return _ByElements; } }
		public LanguageElementCollection IntoElements { get { return _IntoElements; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.GroupByExpression; } }
	}
	#endregion
}
