/*
 * Delegate types that produce vector data on demand or return the text between a start line and an
 * end line.
 */
namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis.Duplication {
	public delegate IDuplicateCodeVectorData DuplicateCodeVectorDataFunction();

	public delegate string GetLinesFunction(int startLine, int endLine);
}
