/*
 * Statement node types of the syntax tree for C# and VB, each reporting its own
 * LanguageElementType. Some keep sub-parts as properties only, while others also register them as
 * detail nodes: the wrapped expression, case clauses, the foreach loop variable, and using and
 * fixed initializers. Block statements derive from ParentingStatement, and their body statements
 * are the ordinary child nodes, as GetBlockChildren yields them. For keeps three private
 * collections that its clone override copies, so a cloned loop does not share those lists with its
 * source.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	public abstract class Statement : LanguageElement, IStatement {
		/// <summary>
		/// Wraps an expression that stands alone in a block; null gives null.
		/// </summary>
		public static Statement FromExpression(Expression expression) {
			// Returns null for a null expression, so callers can pass an optional expression
			// straight through.
			if (expression == null)
				return null;
			return new ExpressionStatement(expression);
		}
		/// <summary>
		/// The statements of the block are the child nodes.
		/// </summary>
		public IEnumerable<IElement> GetBlockChildren() {
			// The method is an iterator, so Nodes is not read until enumeration begins.
			foreach (LanguageElement node in Nodes)
				yield return node;
		}
	}
	/// <summary>
	/// An expression used as a statement; the expression is its detail node.
	/// </summary>
	public class ExpressionStatement : Statement {
		public ExpressionStatement(Expression expression) {
			Expression = expression;
			AddDetailNode(expression);
		}
		public Expression Expression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Statement; } }
	}
	/// <summary>
	/// A statement with a block of child statements.
	/// </summary>
	public abstract class ParentingStatement : Statement {
	}
	/// <summary>
	/// Base of if, else-if and else; each opens a branch.
	/// </summary>
	public abstract class IfElse : ParentingStatement {
		public override int GetCyclomaticComplexity() {
			// Adds one for this branch to what GetChildCyclomaticComplexity reports for the body.
			// An if holding one nested if with no further branches gives 1 + 1 = 2.
			return 1 + GetChildCyclomaticComplexity();
		}
		/// <summary>
		/// Each kind shown here keeps the default of true.
		/// </summary>
		public virtual bool AcceptsElse { get { return true; } }
	}
	public class If : IfElse {
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.If; } }
	}
	public class ElseIf : IfElse {
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ElseIf; } }
	}
	public class Switch : ParentingStatement {
		public void AddCaseStatements(LanguageElementCollection caseStatements) {
			// The case statements become ordinary child nodes of the switch, not detail nodes.
			AddNodes(caseStatements);
		}
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Switch; } }
	}
	public class Case : ParentingStatement {
		public void AddCaseClauses(CaseClausesList caseClauses) {
			// The clauses list is stored and also registered as a detail node; calling this again
			// replaces the property but adds another detail node.
			CaseClauses = caseClauses;
			AddDetailNode(caseClauses);
		}
		public CaseClausesList CaseClauses { get; private set; }
		public Expression Expression { get; set; }
		public bool IsDefault { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Case; } }
	}
	public class CaseClausesList : Statement {
		/// <summary>
		/// The caller's collection is kept as is, and each clause is also registered as a detail
		/// node.
		/// </summary>
		public CaseClausesList(LanguageElementCollection clauses) {
			Clauses = clauses;
			AddDetailNodes(clauses);
		}
		public LanguageElementCollection Clauses { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.CaseClausesList; } }
	}
	/// <summary>
	/// One value or range ("1 To 5") of a VB case.
	/// </summary>
	public class CaseClause : Statement {
		/// <summary>
		/// For a range such as "1 To 5", StartValue holds 1 and EndValue holds 5.
		/// </summary>
		public CaseClause(Expression startValue, Expression endValue) {
			StartValue = startValue;
			EndValue = endValue;
		}
		public Expression StartValue { get; private set; }
		public Expression EndValue { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.CaseClause; } }
	}
	public class For : ParentingStatement {
		LanguageElementCollection _Initializers = new LanguageElementCollection();
		LanguageElementCollection _NextExpressions = new LanguageElementCollection();
		LanguageElementCollection _Incrementors = new LanguageElementCollection();
		/// <summary>
		/// Each call appends to the existing list, and no detail nodes are added here.
		/// </summary>
		public void AddInitializers(LanguageElementCollection initializers) { AddRange(_Initializers, initializers); }
		public void AddNextExpressions(LanguageElementCollection expressions) { AddRange(_NextExpressions, expressions); }
		public void AddIncrementors(LanguageElementCollection incrementors) { AddRange(_Incrementors, incrementors); }
		public override void CloneDataFrom(BaseElement source, ElementCloneOptions options) {
			// Base data is copied first. If the source is not a For, only that base data is
			// copied.
			base.CloneDataFrom(source, options);
			For loop = source as For;
			if (loop == null)
				return;
			// Each collection is replaced by a fresh clone of the source's elements, so later
			// additions to either loop do not reach the other.
			_Initializers = ElementExtensions.CloneAllOf(loop, this, loop._Initializers, new LanguageElementCollection());
			_NextExpressions = ElementExtensions.CloneAllOf(loop, this, loop._NextExpressions, new LanguageElementCollection());
			_Incrementors = ElementExtensions.CloneAllOf(loop, this, loop._Incrementors, new LanguageElementCollection());
		}
		public LanguageElementCollection Initializers { get { return _Initializers; } }
		public LanguageElementCollection NextExpressions { get { return _NextExpressions; } }
		public LanguageElementCollection Incrementors { get { return _Incrementors; } }
		public Expression Condition { get; set; }
		/// <summary>
		/// ToExpression and StepExpression hold the To and Step parts of a VB For loop.
		/// </summary>
		public Expression ToExpression { get; set; }
		public Expression StepExpression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.For; } }
	}
	public class ForEach : ParentingStatement {
		public ForEach(BaseVariable loopVariable, Expression expression, Expression nextExpression) {
			LoopVariable = loopVariable;
			Expression = expression;
			NextExpression = nextExpression;
			// Only the loop variable becomes a detail node; the collection and next expressions
			// are kept as properties only.
			AddDetailNode(loopVariable);
		}
		public BaseVariable LoopVariable { get; private set; }
		public Expression Expression { get; private set; }
		public Expression NextExpression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.ForEachStatement; } }
	}
	public class Do : ParentingStatement {
		public Do(Expression condition) {
			Condition = condition;
		}
		public Expression Condition { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.DoStatement; } }
	}
	public class While : ParentingStatement {
		public Expression Condition { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.WhileStatement; } }
	}
	public class Try : ParentingStatement {
		public override LanguageElementType ElementType { get { return LanguageElementType.Try; } }
	}
	public class Catch : ParentingStatement {
		/// <summary>
		/// The exception and the condition are kept as plain elements and are not added as nodes.
		/// </summary>
		public Catch(LanguageElement exception, LanguageElement condition) {
			Exception = exception;
			Condition = condition;
		}
		public LanguageElement Exception { get; private set; }
		public LanguageElement Condition { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Catch; } }
	}
	public class UsingStatement : ParentingStatement {
		LanguageElementCollection _Initializers = new LanguageElementCollection();
		public void AddInitializers(LanguageElementCollection initializers) {
			// Initializers are appended to the list and registered as detail nodes, so repeated
			// calls accumulate in both.
			AddRange(_Initializers, initializers);
			AddDetailNodes(initializers);
		}
		public LanguageElementCollection Initializers { get { return _Initializers; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.UsingStatement; } }
	}
	public class Fixed : ParentingStatement {
		public Fixed(LanguageElementCollection initializers) {
			// Holds the caller's collection itself rather than a copy, and registers each item as
			// a detail node.
			Initializers = initializers;
			AddDetailNodes(initializers);
		}
		public LanguageElementCollection Initializers { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Fixed; } }
	}
	public class With : ParentingStatement {
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.With; } }
	}
	public class Lock : ParentingStatement {
		public Lock(Expression expression) {
			Expression = expression;
		}
		public Expression Expression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Lock; } }
	}
	public class Checked : ParentingStatement {
		public override LanguageElementType ElementType { get { return LanguageElementType.Checked; } }
	}
	public class Unchecked : ParentingStatement {
		public override LanguageElementType ElementType { get { return LanguageElementType.Unchecked; } }
	}
	public class Break : Statement {
		public override LanguageElementType ElementType { get { return LanguageElementType.Break; } }
	}
	public class Continue : Statement {
		public override LanguageElementType ElementType { get { return LanguageElementType.Continue; } }
	}
	public class Return : Statement {
		public Return(Expression expression) {
			Expression = expression;
		}
		public Expression Expression { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Return; } }
	}
	public class YieldReturn : Statement {
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.YieldReturn; } }
	}
	public class YieldBreak : Statement {
		public override LanguageElementType ElementType { get { return LanguageElementType.YieldBreak; } }
	}
	public class Throw : Statement {
		public Expression Expression { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Throw; } }
	}
	public class Assignment : Statement {
		public void SetLeftSide(Expression leftSide) {
			// Has the same effect as assigning the LeftSide property directly; SetExpression does
			// the same for Expression.
			LeftSide = leftSide;
		}
		public void SetExpression(Expression expression) {
			Expression = expression;
		}
		public Expression LeftSide { get; set; }
		public Expression Expression { get; set; }
		public AssignmentOperatorType AssignmentOperator { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Assignment; } }
	}
	public partial class MethodCall : Statement {
		ExpressionCollection _Arguments = new ExpressionCollection();
		public MethodCall(Expression source) {
			Source = source;
		}
		/// <summary>
		/// Arguments are held only in this collection, in the order they are added; they are not
		/// added as nodes.
		/// </summary>
		public void AddArgument(Expression argument) {
			_Arguments.Add(argument);
		}
		public Expression Source { get; private set; }
		public ExpressionCollection Arguments { get { return _Arguments; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.MethodCall; } }
	}
	/// <summary>
	/// VB's AddHandler/RemoveHandler: the event expression and the handler address.
	/// </summary>
	public abstract class HandlerStatement : Statement {
		/// <summary>
		/// Shared by AddHandler and RemoveHandler, which differ only in their ElementType.
		/// </summary>
		protected HandlerStatement(Expression expression, Expression addressExpression) {
			Expression = expression;
			AddressExpression = addressExpression;
		}
		public Expression Expression { get; private set; }
		public Expression AddressExpression { get; private set; }
	}
	public class AddHandler : HandlerStatement {
		public AddHandler(Expression expression, Expression addressExpression) : base(expression, addressExpression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.AddHandler; } }
	}
	public class RemoveHandler : HandlerStatement {
		public RemoveHandler(Expression expression, Expression addressExpression) : base(expression, addressExpression) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.RemoveHandler; } }
	}
}

namespace DevExpress.CodeRush.StructuralParser.VB {
	/// <summary>
	/// VB's For ... To ... Step loop.
	/// </summary>
	public class VBFor : For {
	}
	/// <summary>
	/// VB's Continue Do/For/While; the kind names the loop it continues.
	/// </summary>
	public class VBContinue : Continue {
		/// <summary>
		/// The kind is fixed at construction and cannot change afterwards.
		/// </summary>
		public VBContinue(ContinueKind kind) {
			Kind = kind;
		}
		public ContinueKind Kind { get; private set; }
	}
}
