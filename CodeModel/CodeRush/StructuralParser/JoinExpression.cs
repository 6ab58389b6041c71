/*
 * Models a join query-expression node that reports its element type and exposes the in, equality
 * and join expressions from its base class through the IJoinExpression interface.
 */
namespace DevExpress.CodeRush.StructuralParser {
  public class JoinExpression : JoinExpressionBase, IJoinExpression {
    public override string ToString() {
      return "JoinExpression";
    }
    public override LanguageElementType ElementType {
      get { return LanguageElementType.JoinExpression; }
    }

    #region IJoinExpression Members
    /// <summary>
    /// These explicit implementations return the same-named base-class properties and are visible
    /// only when the element is accessed through IJoinExpression.
    /// </summary>
    IInExpression IJoinExpression.InExpression { get { return this.InExpression; } }
    IExpressionCollection IJoinExpression.EqualsExpressions { get { return this.EqualsExpressions; } }
    IExpressionCollection IJoinExpression.JoinExpressions { get { return this.JoinExpressions; } }

    #endregion
  }
}
