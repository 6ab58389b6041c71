/*
 * Parser enumerations for local declaration flags, MVC caret checks, scope reference resolution,
 * search scope and target, type conversion modes and type variable state.
 */
using System;

namespace DevExpress.CodeRush.StructuralParser {
	[Flags]
	internal enum LocalDeclarationFlags : byte {
		None = 0,
		Implicit = 1,
		ReturnValue = 2
	}

	internal enum MvcCaretPositionCheckType {
		Controller,
		Action,
		None
	}

	[Flags]
	public enum ScopeReferencesFlags {
		None = 0,
		ResolveLocals = 1,
		ResolveTypes = 2
	}

	public enum SearchScope {
		ThisDeclaration,
		AllPartialClasses
	}

	/// <summary>
	/// Navigation is 3, the union of Renaming and DeclarationChange, so HasFlag on either of those
	/// is true for Navigation.
	/// </summary>
	[Flags]
	public enum SearchTarget {
		Renaming = 1,
		DeclarationChange = 2,
		Navigation = 3
	}

	public enum TypeConversionMode : byte {
		ExplicitConversion,
		ImplicitConversion,
		ImplicitAndExplicitConversion,
		ImplicitOrExplicitConversion
	}

	public enum TypeVariableState {
		UnFixed,
		Fixed
	}
}
