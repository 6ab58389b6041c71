/*
 * Represents a statement with no content as a tree node of type EmptyStatement, while still
 * reporting that it can contain code.
 */
namespace DevExpress.CodeRush.StructuralParser
{
    public class EmptyStatement : Statement
    {
        public EmptyStatement()
        {
        }
        public override LanguageElementType ElementType
        {
            get
            {
                return LanguageElementType.EmptyStatement;
            }
        }
        public override bool CanContainCode
        {
            get
            {
                return true;
            }
        }
    }
}
