/*
 * Represents an event's remove accessor in the parsed code model, with its element type, a remove_
 * display name and a fixed maintenance complexity of 3.
 */
namespace DevExpress.CodeRush.StructuralParser {
    public class EventRemove : EventAccessor {
		private const int INT_MaintenanceComplexity = 3;

        public EventRemove() { }
        public override string ToString() {
            return "remove_" + EventName;
        }
        public override BaseElement Clone(ElementCloneOptions options) {
            EventRemove eventRemove = new EventRemove();
            eventRemove.CloneDataFrom(this, options);
            return eventRemove;
        }
        /// <summary>
        /// Returns the constant 3, the same value the add and raise accessors return.
        /// </summary>
        protected override int ThisMaintenanceComplexity {
            get { return INT_MaintenanceComplexity; }
        }
        public override LanguageElementType ElementType {
            get { return LanguageElementType.EventRemove; }
        }
    }
}
