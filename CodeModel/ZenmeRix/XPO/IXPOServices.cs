/*
 * Service contract that reports whether a parsed type declaration is persistent.
 */
using DevExpress.CodeRush.StructuralParser;

namespace DevExpress.ZenmeRix.XPO {
	public interface IXPOServices {
		bool IsPersistent(TypeDeclaration type);
	}
}
