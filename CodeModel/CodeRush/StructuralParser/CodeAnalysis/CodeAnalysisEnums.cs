/*
 * Enumerations that report the results of assignment, flow-break and return analysis. They also
 * hold initializer options and an internal constructor calculation mode. Several result enums keep
 * a CanNotBeDetermined or None member for cases the analysis cannot settle.
 */
using System;

namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis {
	public enum AssignmentAnalysisResult {
		NotReferencedAndNotAssigned,
		ReferencedOnly,
		AssignedOnly,
		FirstUseIsAssignment,
		FirstUseIsReference,
		ReferencedBeforeAssigned,
		AssignedBeforeReferenced,
		PossiblyAssigned,
		CanNotBeDetermined
	}

	public enum FlowBreakAnalysisResult {
		Breaked,
		NotBreaked,
		CanNotBeDetermined
	}

	public enum FlowBreakElementType {
		Continue,
		Break,
		Return,
		Throw,
		None,
		CanNotBeDetermined
	}

	/// <summary>
	/// These are flags, so UseLiteralInitializer and UseNullInitializer can combine to 3, and None
	/// is 0.
	/// </summary>
	[Flags]
	public enum InitialzeOptions {
		None = 0,
		UseLiteralInitializer = 1,
		UseNullInitializer = 2
	}

	internal enum PGConstructorCalculationMode {
		Sequence,
		Parallel
	}

	public enum ReturnState {
		None,
		PossiblyReturned,
		Returned
	}
}
