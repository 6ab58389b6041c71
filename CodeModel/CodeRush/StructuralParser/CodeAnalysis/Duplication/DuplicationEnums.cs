/*
 * Enumerations that describe where and how duplicated code is consolidated, why consolidation may
 * be unavailable, which traversal levels apply and how two code blocks compare.
 */
using System;

namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis.Duplication {
	/// <summary>
	/// Method is the only member and equals zero, so HasFlag(ChunkingFlags.Method) returns true for
	/// any value.
	/// </summary>
	[Flags]
	public enum ChunkingFlags {
		Method = 0
	}

	public enum ConsolidatedDeclarationPosition {
		CurrentClass,
		BaseClass,
		ExistingClass,
		NewHelperClass,
		NewAncestorClass,
		ExistingMethod
	}

	public enum ConsolidatedDeclarationProjectPosition {
		NewProject,
		CurrentProject,
		ExistingProject,
		ReferencedProject,
		UnreferencedProject
	}

	public enum ConsolidatedDeclarationType {
		Method,
		Class
	}

	public enum ConsolidationUnavailableReason {
		Unknown,
		DependentMembers,
		PartialMatch,
		ParametersConsolidationFailed,
		ShouldReturn,
		DuplicateBelongsToLargerUnbreakableStructure,
		DuplicateConsistOfSeparateBlocks,
		MaximumParametersExceeded,
		MaximumTypeParametersExceeded,
		CircularReferencesResult
	}

	public enum DependencyMembersConsolidation {
		CreateVirtualOrAbstractMembersInAncestor,
		PassDependenciesAsParameters
	}

	/// <summary>
	/// Each level's value is its block size threshold: Level0 is 5, Level1 is 10 and every later
	/// step adds 10, up to Level10 at 100.
	/// </summary>
	public enum DuplicateCodeAnalysisBlockLevel {
		Level0 = 5,
		Level1 = 10,
		Level2 = 20,
		Level3 = 30,
		Level4 = 40,
		Level5 = 50,
		Level6 = 60,
		Level7 = 70,
		Level8 = 80,
		Level9 = 90,
		Level10 = 100
	}

	/// <summary>
	/// Although marked Flags, the values run 0 to 7 in sequence, so several are bitwise unions of
	/// others. DifferentElementTypes (5) equals PartialMatch (1) plus DifferentPrimitivesUsed (4),
	/// and HasFlag(PartialMatch) is true for 1, 3, 5 and 7. Equality tests keep the members apart,
	/// and FullMatch is 0.
	/// </summary>
	[Flags]
	public enum MatchResult {
		FullMatch = 0,
		PartialMatch = 1,
		CompletelyDifferent = 2,
		DifferentReferenceNames = 3,
		DifferentPrimitivesUsed = 4,
		DifferentElementTypes = 5,
		DifferentElementsCount = 6,
		DifferentMemberOverloads = 7
	}

	public enum MemberReferencesConsolidation {
		WrapReferencesIntoLambdas,
		PassReferencesAsParameters
	}

	public enum MoveIntroducedTypeParametersInto {
		TypeDeclaration,
		MethodDeclaration
	}
}
