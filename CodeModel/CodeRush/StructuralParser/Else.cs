/*
 * Models an else branch as a node in the structural parser's element tree, built on the IfElse
 * base. It counts no decision point of its own toward cyclomatic complexity, uses a fixed
 * maintenance weight of two, and reports that no further else may follow it.
 */
namespace DevExpress.CodeRush.StructuralParser
{
    public class Else : IfElse, IElseStatement, IConditionalStatement, IStatement, IElement
    {
        private const int INT_MaintenanceComplexity = 2;
        public Else()
        {
        }
        /// <summary>
        /// An else adds no branch beyond its if, so only the nested children's complexity is
        /// summed.
        /// </summary>
        public override int GetCyclomaticComplexity()
        {
            return GetChildCyclomaticComplexity();
        }
        public override int GetImageIndex()
        {
            return 14;
        }
        public override BaseElement Clone(ElementCloneOptions options)
        {
            Else @else = new Else();
            @else.CloneDataFrom(this, options);
            return @else;
        }
        public override LanguageElementType ElementType
        {
            get
            {
                return LanguageElementType.Else;
            }
        }
        /// <summary>
        /// Returning false means another else cannot be attached after this one.
        /// </summary>
        public override bool AcceptsElse
        {
            get
            {
                return false;
            }
        }
        protected override int ThisMaintenanceComplexity
        {
            get
            {
                return INT_MaintenanceComplexity;
            }
        }
        public override bool CompletesPrevious
        {
            get
            {
                return true;
            }
        }
    }
}
