/*
 * Turns numeric syntax-error codes from the C# parser into readable message text. CSharpErrors
 * overrides only GetSyntaxErrorText from ParserErrorsBase, and that method is a pure lookup: it
 * keeps no state, records nothing and needs no particular call order. Codes 0 through 157 each
 * name one token that was expected and read "NAME expected". Codes 158 through 248 name a grammar
 * rule, either as "invalid X" or as "this symbol not expected in X". Any other code falls through
 * to a generic message that carries the number itself.
 */
namespace DevExpress.CodeRush.StructuralParser.CSharp { 
	/// <summary>
	/// Declares nothing but the one override, so every other member and behaviour of this class
	/// comes from ParserErrorsBase.
	/// </summary>
	public class CSharpErrors : Coco.ParserErrorsBase {
		/// <summary>
		/// The result depends only on n, so the same n always gives the same string. Several
		/// different codes share one message, for example 159 and 160, or 217 through 221. A caller
		/// that must tell such cases apart has to keep the number, since comparing the text cannot.
		/// </summary>
		protected override string GetSyntaxErrorText(int n) {
			switch(n) {
				// The token range starts here at 0 and runs without gaps up to 157, with one case
				// per code.
				case 0: return "EOF expected";
				case 1: return "IDENT expected";
				case 2: return "INTCON expected";
				case 3: return "REALCON expected";
				case 4: return "CHARCON expected";
				case 5: return "STRINGCON expected";
				case 6: return "SHARPCOCODIRECTIVE expected";
				case 7: return "LINETERMINATOR expected";
				// Codes 8 through 82 are keyword tokens in alphabetical order of their token
				// names, from ABSTRACT to WHILE.
				case 8: return "ABSTRACT expected";
				case 9: return "AS expected";
				case 10: return "BASE expected";
				case 11: return "BOOL expected";
				case 12: return "BREAK expected";
				case 13: return "BYTE expected";
				case 14: return "CASE expected";
				case 15: return "CATCH expected";
				case 16: return "CHAR expected";
				case 17: return "CHECKED expected";
				case 18: return "CLASS expected";
				case 19: return "CONST expected";
				case 20: return "CONTINUE expected";
				case 21: return "DECIMAL expected";
				case 22: return "DEFAULT expected";
				case 23: return "DELEGATE expected";
				case 24: return "DO expected";
				case 25: return "DOUBLE expected";
				case 26: return "ELSE expected";
				case 27: return "ENUM expected";
				case 28: return "EVENT expected";
				case 29: return "EXPLICIT expected";
				case 30: return "EXTERN expected";
				case 31: return "FALSE expected";
				case 32: return "FINALLY expected";
				case 33: return "FIXED expected";
				case 34: return "FLOAT expected";
				case 35: return "FOR expected";
				case 36: return "FOREACH expected";
				case 37: return "GOTO expected";
				case 38: return "IFCLAUSE expected";
				case 39: return "IMPLICIT expected";
				case 40: return "IN expected";
				case 41: return "INT expected";
				case 42: return "INTERFACE expected";
				case 43: return "INTERNAL expected";
				case 44: return "IS expected";
				case 45: return "LOCK expected";
				case 46: return "LONG expected";
				case 47: return "NAMESPACE expected";
				case 48: return "NEW expected";
				case 49: return "NULL expected";
				case 50: return "OPERATOR expected";
				case 51: return "OUT expected";
				case 52: return "OVERRIDE expected";
				case 53: return "PARAMS expected";
				case 54: return "PRIVATE expected";
				case 55: return "PROTECTED expected";
				case 56: return "PUBLIC expected";
				case 57: return "READONLY expected";
				case 58: return "REF expected";
				case 59: return "RETURN expected";
				case 60: return "SBYTE expected";
				case 61: return "SEALED expected";
				case 62: return "SHORT expected";
				case 63: return "SIZEOF expected";
				case 64: return "STACKALLOC expected";
				case 65: return "STATIC expected";
				case 66: return "STRUCT expected";
				case 67: return "SWITCH expected";
				case 68: return "THIS expected";
				case 69: return "THROW expected";
				case 70: return "TRUE expected";
				case 71: return "TRY expected";
				case 72: return "TYPEOF expected";
				case 73: return "UINT expected";
				case 74: return "ULONG expected";
				case 75: return "UNCHECKED expected";
				case 76: return "UNSAFE expected";
				case 77: return "USHORT expected";
				case 78: return "USINGKW expected";
				case 79: return "VIRTUAL expected";
				case 80: return "VOID expected";
				case 81: return "VOLATILE expected";
				case 82: return "WHILE expected";
				case 83: return "ARGLIST expected";
				case 84: return "REFVALUE expected";
				// From here the message shows the token's upper-case name exactly as the table
				// spells it, never a source character; for example, n = 118 returns "SCOLON
				// expected".
				case 85: return "AND expected";
				case 86: return "ANDASSGN expected";
				case 87: return "ASSGN expected";
				case 88: return "ATCOLON expected";
				case 89: return "AT expected";
				case 90: return "COLON expected";
				case 91: return "COMMA expected";
				case 92: return "DEC expected";
				case 93: return "DIVASSGN expected";
				case 94: return "DOT expected";
				case 95: return "DBLCOLON expected";
				case 96: return "EQ expected";
				case 97: return "GT expected";
				case 98: return "GTEQ expected";
				case 99: return "INC expected";
				case 100: return "LBRACE expected";
				case 101: return "LBRACK expected";
				case 102: return "LPAR expected";
				case 103: return "LSHASSGN expected";
				case 104: return "LT expected";
				case 105: return "LTLT expected";
				case 106: return "MINUS expected";
				case 107: return "MINUSASSGN expected";
				case 108: return "MODASSGN expected";
				case 109: return "NEQ expected";
				case 110: return "NOT expected";
				case 111: return "ORASSGN expected";
				case 112: return "PLUS expected";
				case 113: return "PLUSASSGN expected";
				case 114: return "QUESTION expected";
				case 115: return "RBRACE expected";
				case 116: return "RBRACK expected";
				case 117: return "RPAR expected";
				case 118: return "SCOLON expected";
				case 119: return "TILDE expected";
				case 120: return "TIMES expected";
				case 121: return "TIMESASSGN expected";
				case 122: return "XORASSGN expected";
				case 123: return "POINTERTOMEMBER expected";
				// Codes 124 to 126 sit between other token kinds, so token names are not grouped
				// by kind. The numbering also separates related names: GT is at 97 while GTGT is
				// at 152, and LTLT is at 105.
				case 124: return "SINGLELINECOMMENT expected";
				case 125: return "MULTILINECOMMENT expected";
				case 126: return "RAZORCOMMENT expected";
				case 127: return "PARTIAL expected";
				case 128: return "DBLQUEST expected";
				case 129: return "DBLOR expected";
				case 130: return "DBLAND expected";
				case 131: return "OR expected";
				case 132: return "XOR expected";
				case 133: return "LOWOREQ expected";
				case 134: return "DIV expected";
				case 135: return "MOD expected";
				case 136: return "POINT expected";
				case 137: return "LAMBDA expected";
				case 138: return "DEFINE expected";
				case 139: return "UNDEF expected";
				case 140: return "IFDIR expected";
				case 141: return "ELIF expected";
				case 142: return "ELSEDIR expected";
				case 143: return "ENDIF expected";
				case 144: return "LINE expected";
				case 145: return "ERROR expected";
				case 146: return "WARNING expected";
				case 147: return "REGION expected";
				case 148: return "ENDREG expected";
				case 149: return "PRAGMADIR expected";
				case 150: return "SINGLELINEXML expected";
				case 151: return "MULTILINEXML expected";
				case 152: return "GTGT expected";
				case 153: return "RSHASSGN expected";
				case 154: return "ASPBLOCKSTART expected";
				case 155: return "ASPBLOCKEND expected";
				case 156: return "ASPCOMMENT expected";
				// Code 157 closes the token range with the fixed literal "??? expected" rather
				// than a token name.
				case 157: return "??? expected";
				// Codes 158 through 248 name grammar rules instead of tokens. One rule can own
				// several codes and both wordings: TypeDeclaration has four "invalid" codes plus
				// one "this symbol not expected" code between 166 and 170.
				case 158: return "invalid NamespaceMemberDeclaration";
				case 159: return "invalid AccessorDeclarations";
				case 160: return "invalid AccessorDeclarations";
				case 161: return "invalid ClassMemberDeclaration";
				case 162: return "invalid ClassMemberDeclaration";
				// Statement appears at 163, 164 and 165 with the two wordings interleaved, so
				// codes for one rule are adjacent but not ordered by wording.
				case 163: return "this symbol not expected in Statement";
				case 164: return "invalid Statement";
				case 165: return "this symbol not expected in Statement";
				case 166: return "invalid TypeDeclaration";
				case 167: return "invalid TypeDeclaration";
				case 168: return "invalid TypeDeclaration";
				case 169: return "this symbol not expected in TypeDeclaration";
				case 170: return "invalid TypeDeclaration";
				case 171: return "this symbol not expected in ClassBody";
				case 172: return "this symbol not expected in StructBody";
				// IntegralType has a single code, so n = 173 identifies that rule without
				// ambiguity, unlike the rules that share one message across several codes.
				case 173: return "invalid IntegralType";
				case 174: return "invalid StructMemberDeclaration";
				case 175: return "invalid StructMemberDeclaration";
				case 176: return "invalid StructMemberDeclaration";
				case 177: return "invalid EnumMemberDeclaration";
				case 178: return "invalid BlockCore";
				case 179: return "invalid FixedBufferFieldDecl";
				// Codes 182 through 188 cover separate field-declaration rules with similar names.
				// Each keeps its own message, so the text alone still distinguishes them.
				case 180: return "invalid Expression";
				case 181: return "invalid Expression";
				case 182: return "invalid FieldDecl";
				case 183: return "invalid VariableInitializer";
				case 184: return "invalid FixedFieldDecl";
				case 185: return "invalid ForFieldDecl";
				case 186: return "invalid UsingFieldDecl";
				case 187: return "invalid ImplicitForFieldDecl";
				case 188: return "invalid ImplicitUsingFieldDecl";
				case 189: return "invalid ConstantDefinition";
				case 190: return "this symbol not expected in ConstructorDeclaration";
				case 191: return "invalid ConstructorDeclaration";
				case 192: return "invalid ConstructorDeclaration";
				case 193: return "invalid OverloadableOperator";
				case 194: return "invalid OverloadableOp";
				case 195: return "this symbol not expected in MethodDeclaration";
				case 196: return "invalid MethodDeclaration";
				case 197: return "this symbol not expected in IndexerDeclaration";
				// CastOperator uses 198 and 200 for "invalid" and 199 for "this symbol not
				// expected", so its codes alternate between the wordings.
				case 198: return "invalid CastOperator";
				case 199: return "this symbol not expected in CastOperator";
				case 200: return "invalid CastOperator";
				case 201: return "invalid EventDeclaration";
				case 202: return "invalid ImplicitLocalVariableDeclaration";
				case 203: return "invalid ImplicitFixedFieldDecl";
				case 204: return "invalid LocalVariableDeclaration";
				case 205: return "invalid ForVariableDeclaration";
				case 206: return "invalid UsingVariableDeclaration";
				case 207: return "invalid ParameterDeclaration";
				case 208: return "invalid Name";
				case 209: return "invalid EventAccessorDeclarations";
				case 210: return "invalid EventAccessorDeclarations";
				case 211: return "invalid Attributes";
				case 212: return "invalid Keyword";
				case 213: return "invalid SimpleType";
				case 214: return "invalid PrimitiveLanguageType";
				case 215: return "invalid PointerOrArray";
				case 216: return "invalid RazorHtmlCode";
				// EmbeddedStatement owns five consecutive codes, 217 through 221, all with
				// identical text. Only the number shows which of them was raised.
				case 217: return "invalid EmbeddedStatement";
				case 218: return "invalid EmbeddedStatement";
				case 219: return "invalid EmbeddedStatement";
				case 220: return "invalid EmbeddedStatement";
				case 221: return "invalid EmbeddedStatement";
				case 222: return "invalid ForInitializer";
				case 223: return "invalid ResourceAcquisition";
				case 224: return "invalid CatchClauses";
				case 225: return "invalid SwitchLabel";
				case 226: return "invalid AssignmentOperator";
				case 227: return "invalid LambdaExpression";
				case 228: return "this symbol not expected in LambdaExpression";
				case 229: return "invalid Unary";
				case 230: return "invalid Unary";
				case 231: return "invalid QueryIdent";
				case 232: return "invalid FromLetWhereClause";
				case 233: return "invalid SelectOrGroupClause";
				case 234: return "invalid SelectOrGroupClause";
				case 235: return "invalid LambdaExpressionBody";
				case 236: return "invalid LambdaParameter";
				// RelExpr repeats one message across 237 to 239, another case where equal text
				// hides distinct codes.
				case 237: return "invalid RelExpr";
				case 238: return "invalid RelExpr";
				case 239: return "invalid RelExpr";
				case 240: return "invalid Primary";
				case 241: return "invalid Literal";
				case 242: return "invalid ObjectCreationExpression";
				case 243: return "invalid ObjectCreationExpression";
				case 244: return "invalid TypeOfSizeOfDefaultExpression";
				case 245: return "invalid CheckedUncheckedExpression";
				case 246: return "invalid MemberInitializerExpression";
				case 247: return "invalid MemberInitializer";
				// Code 248 is the highest code with its own text; every larger value reaches the
				// default below.
				case 248: return "invalid InitializerValue";
				// Any n outside 0 to 248, negative values included, ends here and gets its decimal
				// value appended through string concatenation. For example, n = 249 yields "error
				// 249" and n = -1 yields "error -1". Because every branch returns a string literal
				// or this concatenation, the method always returns a non-null string and has no
				// path that throws for an unknown code.
				default: return "error " + n;
			}
		}
	} // end CSharpErrors
} // end DevExpress.CodeRush.StructuralParser.CSharp
