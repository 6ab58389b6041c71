namespace DevExpress.CodeRush.StructuralParser {
  public class LambdaImplicitlyTypedParam : Param, ILambdaImplicitlyTypedParam {
    protected LambdaImplicitlyTypedParam() { }
    public LambdaImplicitlyTypedParam(string name) : base(name) { }

    public override BaseElement Clone(ElementCloneOptions options) {
      // Uses the protected parameterless constructor; the name and other data come only from
      // CloneDataFrom below.
      LambdaImplicitlyTypedParam clone = new LambdaImplicitlyTypedParam();
      clone.CloneDataFrom(this, options);
      return clone;
    }

    public override LanguageElementType ElementType { get { return LanguageElementType.LambdaImplicitlyTypedParam; } }
  }
}
