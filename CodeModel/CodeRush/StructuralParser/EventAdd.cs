/*
 * Represents an event's add accessor in the parsed code model, with its own element type, an add_
 * display name and a fixed maintenance complexity.
 */
namespace DevExpress.CodeRush.StructuralParser {
    public class EventAdd : EventAccessor {
		private const int INT_MaintenanceComplexity = 3;

        public EventAdd() { }
		public override string ToString() {
			return "add_" + EventName;
		}
		public override BaseElement Clone(ElementCloneOptions options) {
			EventAdd eventAdd = new EventAdd();
			// Filling a freshly built EventAdd from this one keeps the clone's concrete type.
			eventAdd.CloneDataFrom(this, options);
			return eventAdd;
		}
		protected override int ThisMaintenanceComplexity {
			get { return INT_MaintenanceComplexity; }
		}
		public override LanguageElementType ElementType {
			get { return LanguageElementType.EventAdd; }
		}
	}
}
