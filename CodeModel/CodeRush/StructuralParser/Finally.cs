/*
 * Models a finally block as a parenting statement in the element tree, with its own element type,
 * a fixed maintenance complexity weight of three, and a flag saying it completes the previous
 * element.
 */
namespace DevExpress.CodeRush.StructuralParser
{
    public class Finally : ParentingStatement, IFinallyStatement, IStatement, IElement
    {
        private const int INT_MaintenanceComplexity = 3;
        public Finally()
        {
        }
        public override int GetImageIndex()
        {
            return 21;
        }
        /// <summary>
        /// The clone is a new Finally so that the copy keeps its concrete type, and CloneDataFrom
        /// copies the content that the options select.
        /// </summary>
        public override BaseElement Clone(ElementCloneOptions options)
        {
            Finally @finally = new Finally();
            @finally.CloneDataFrom(this, options);
            return @finally;
        }
        public override LanguageElementType ElementType
        {
            get
            {
                return LanguageElementType.Finally;
            }
        }
        public override bool CompletesPrevious
        {
            get
            {
                return true;
            }
        }
        protected override int ThisMaintenanceComplexity
        {
            get
            {
                return INT_MaintenanceComplexity;
            }
        }
    }
}
