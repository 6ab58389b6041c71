/*
 * Represents an event's raise accessor in the parsed code model. It mirrors the add and remove
 * accessors and differs only in its element type and its fire_ name prefix.
 */
namespace DevExpress.CodeRush.StructuralParser {
    public class EventRaise : EventAccessor {
		private const int INT_MaintenanceComplexity = 3;

        public EventRaise() { }
        public override string ToString() {
            // For an event named Changed, this yields fire_Changed.
            return "fire_" + EventName;
        }
        public override BaseElement Clone(ElementCloneOptions options) {
            EventRaise eventRaise = new EventRaise();
            eventRaise.CloneDataFrom(this, options);
            return eventRaise;
        }
        protected override int ThisMaintenanceComplexity {
            get { return INT_MaintenanceComplexity; }
        }
        public override LanguageElementType ElementType {
            get { return LanguageElementType.EventRaise; }
        }
    }
}
