/*
 * Turns code model elements into C# source text and builds the constructor initializers that text
 * includes. GenerateElement starts WriteElement at indent zero, and WriteElement recurses through
 * the element tree, choosing a writer by element type. Each writer appends whole tab-indented
 * lines to one shared StringBuilder, and every expression goes through the recursive
 * GenerateExpressionCode. The static keyword map serves GetSimpleTypeName while writing types, and
 * SourceModelUtils reaches it through whichever language service ParserServices holds. A
 * ConstructorInitializer made by ElementBuilder is attached as a detail node of its constructor,
 * and WriteMethod later reads it back from there to write ": this(...)" or ": base(...)".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DevExpress.CodeRush.StructuralParser {
	public partial interface ILanguageService {
		/// <summary>
		/// The text as a comment of the given language (a language name of the host, such as
		/// "CSharp", "Basic", "HTML" or "XML").
		/// </summary>
		string GetComment(string text, string language);
		/// <summary>
		/// Source text of an element as it stands in a file; the last line ends with a line terminator.
		/// </summary>
		string GenerateElement(LanguageElement element);
		string GenerateExpressionCode(Expression expression);
		string TypeAccessOperator { get; }
		ElementBuilder GetActiveElementBuilder();
	}
	public static partial class ParserServices {
		public static IStringService StringService { get; set; }
		public static ISourceModelService SourceModelService { get; set; }
		public static ISourceTreeResolver SourceTreeResolver { get; set; }
	}

	/// <summary>
	/// Builds the parts of generated code that depend on the language.
	/// </summary>
	public class ElementBuilder {
		/// <summary>
		/// Arguments are added in the order the collection gives them; a null collection yields an
		/// initializer with no arguments, written as "this()" or "base()".
		/// </summary>
		public ConstructorInitializer BuildConstructorInitializer(string name, ExpressionCollection arguments) {
			ConstructorInitializer result = new ConstructorInitializer(name);
			if (arguments != null)
				foreach (Expression argument in arguments)
					result.AddArgument(argument);
			return result;
		}
		public void AddConstructorInitializer(Method constructor, ConstructorInitializer initializer) {
			// A null constructor is ignored. The initializer goes into detail nodes because
			// WriteMethod searches only there when it writes a constructor header.
			if (constructor != null)
				constructor.AddDetailNode(initializer);
		}
	}

	/// <summary>
	/// Type references made for generated code.
	/// </summary>
	public static class SourceModelUtils {
		/// <summary>
		/// A new fat reference to the given type, whether the given one is fat or lite.
		/// </summary>
		public static TypeReferenceExpression CreateTypeReferenceExpression(ITypeReferenceExpression type) {
			// A fat reference is cloned, so the caller gets the clone rather than the given
			// instance.
			if (type is TypeReferenceExpression)
				return (TypeReferenceExpression)((TypeReferenceExpression)type).Clone();
			// A lite reference is converted instead, and the "as" cast yields null if the
			// conversion does not produce a TypeReferenceExpression.
			return type.ToLanguageElement() as TypeReferenceExpression;
		}
		/// <summary>
		/// A copy of the reference in which every built-in type (also as a type argument or element
		/// type) is named by its keyword. The model keeps no using directives of the file, so other
		/// names stay as written.
		/// </summary>
		public static TypeReferenceExpression SimplifyTypeReference(SourceFile file, TypeReferenceExpression type) {
			// A null type gives null. Renaming is done only on the clone, never on the reference
			// passed in.
			if (type == null)
				return null;
			TypeReferenceExpression result = (TypeReferenceExpression)type.Clone();
			SimplifyNames(result);
			return result;
		}
		/// <summary>
		/// Recurses through BaseType and every type argument, so an array of "System.Int32" becomes
		/// "int[]". A generic reference keeps its own name, though its type arguments are still
		/// renamed. With no language service nothing is renamed.
		/// </summary>
		static void SimplifyNames(TypeReferenceExpression type) {
			if (type == null)
				return;
			ILanguageService service = ParserServices.LanguageService;
			if (service != null && service.IsBuiltInType(type.Name) && !type.IsGeneric)
				type.Name = service.GetSimpleTypeName(type.Name);
			SimplifyNames(type.BaseType);
			if (type.TypeArguments != null)
				foreach (TypeReferenceExpression argument in type.TypeArguments)
					SimplifyNames(argument);
		}
	}

	/// <summary>
	/// The C# language service: writes elements of the code model as C# source (tab indents, braces
	/// on lines of their own, CRLF line ends) and knows C#'s built-in type names.
	/// </summary>
	public class CSharpLanguageService : ILanguageService {
		/// <summary>
		/// WriteLine ends every generated line with this, so output uses CRLF even when a snippet
		/// used bare LF.
		/// </summary>
		const string STR_LineEnd = "\r\n";
		/// <summary>
		/// Keys are framework names and values are keywords; both sides are unique, so lookups
		/// either way give at most one answer.
		/// </summary>
		static readonly Dictionary<string, string> _Keywords = new Dictionary<string, string> {
			{ "System.Boolean", "bool" }, { "System.Byte", "byte" }, { "System.SByte", "sbyte" }, { "System.Char", "char" },
			{ "System.Decimal", "decimal" }, { "System.Double", "double" }, { "System.Single", "float" },
			{ "System.Int32", "int" }, { "System.UInt32", "uint" }, { "System.Int64", "long" }, { "System.UInt64", "ulong" },
			{ "System.Int16", "short" }, { "System.UInt16", "ushort" }, { "System.Object", "object" },
			{ "System.String", "string" }, { "System.Void", "void" }
		};
		/// <summary>
		/// The framework type a C# keyword stands for, or null for other names.
		/// </summary>
		public static string GetFullTypeName(string keyword) {
			// Reverse lookup by a linear scan over the map's sixteen entries, e.g. "float" gives
			// "System.Single".
			foreach (KeyValuePair<string, string> pair in _Keywords)
				if (pair.Value == keyword)
					return pair.Key;
			return null;
		}
		public bool IsBuiltInType(string typeName) {
			// True for either form: "System.Int32" and "int" both pass, while "Int32" or "List" do
			// not.
			return typeName != null && (_Keywords.ContainsKey(typeName) || GetFullTypeName(typeName) != null);
		}
		public string GetSimpleTypeName(string typeName) {
			string keyword;
			// Only full framework names change; keywords, unknown names and null come back as
			// given, so "System.String" becomes "string" and "int" stays "int".
			return typeName != null && _Keywords.TryGetValue(typeName, out keyword) ? keyword : typeName;
		}
		public string TypeAccessOperator { get { return "."; } }
		public ElementBuilder GetActiveElementBuilder() {
			return new ElementBuilder();
		}
		public string GetComment(string text, string language) {
			// Matching is case-sensitive; any other name, including null, falls to the default
			// "//" form.
			switch (language) {
				case "Basic":
					return "' " + text;
				case "HTML":
				case "XML":
				case "XAML":
					return "<!-- " + text + " -->";
				default:
					return "// " + text;
			}
		}
		public string GenerateElement(LanguageElement element) {
			StringBuilder code = new StringBuilder();
			// A null element writes nothing, so the result is an empty string.
			WriteElement(code, element, 0);
			return code.ToString();
		}
		/// <summary>
		/// The checks run in order and the first matching type wins, so a type derived from a
		/// later-tested type must be tested before it. A null expression yields an empty string.
		/// </summary>
		public string GenerateExpressionCode(Expression expression) {
			if (expression == null)
				return string.Empty;
			if (expression is TypeReferenceExpression)
				return GetTypeCode((TypeReferenceExpression)expression);
			if (expression is PrimitiveExpression)
				return GetPrimitiveCode((PrimitiveExpression)expression);
			if (expression is SnippetExpression)
				return expression.Name;
			if (expression is BaseReferenceExpression)
				return "base";
			if (expression is QualifiedElementReference)
				return GetQualifiedName(((QualifiedElementReference)expression).Source, expression.Name);
			if (expression is MethodReferenceExpression)
				return GetQualifiedName(((MethodReferenceExpression)expression).Source, expression.Name);
			if (expression is ElementReferenceExpression)
				return expression.Name;
			if (expression is MethodCallExpression)
				return GenerateExpressionCode(((MethodCallExpression)expression).Source) + "(" + GetList(((MethodCallExpression)expression).Arguments) + ")";
			if (expression is IndexerExpression)
				return GenerateExpressionCode(((IndexerExpression)expression).Source) + "[" + GetList(((IndexerExpression)expression).Arguments) + "]";
			if (expression is ObjectCreationExpression)
				return "new " + GetTypeCode(((ObjectCreationExpression)expression).ObjectType) + "(" + GetList(((ObjectCreationExpression)expression).Arguments) + ")";
			if (expression is TypeCastExpression)
				return "(" + GetTypeCode(((TypeCastExpression)expression).TypeReference) + ")" + GetCastTargetCode(((TypeCastExpression)expression).Target);
			if (expression is DefaultValueExpression)
				return "default(" + GetTypeCode(((DefaultValueExpression)expression).TypeReference) + ")";
			// Expression kinds with no branch above throw, and WriteElement lets the exception
			// pass to its caller.
			throw new NotSupportedException("C# code is not generated for " + expression.ElementType);
		}

		#region Expressions
		string GetQualifiedName(Expression source, string name) {
			// With no source the name stands alone; source "list" and name "Count" give
			// "list.Count".
			return source == null ? name : GenerateExpressionCode(source) + TypeAccessOperator + name;
		}
		/// <summary>
		/// A literal keeps its text; one without text (the converter clears it for non-string
		/// literals) or whose text is its bare string value is written from its value.
		/// </summary>
		static string GetPrimitiveCode(PrimitiveExpression primitive) {
			object value = primitive.PrimitiveValue;
			// Name is compared with the boxed value, so a numeric literal named "0x10" keeps its
			// text while a string literal whose Name equals its value falls through and is
			// rewritten.
			if (!string.IsNullOrEmpty(primitive.Name) && !primitive.Name.Equals(value))
				return primitive.Name;
			if (value == null)
				return "null";
			if (value is string)
				return "\"" + ((string)value).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is char)
				return "'" + value + "'";
			// Invariant culture keeps "." as the decimal point on any host; a float 1.5 gives
			// "1.5F", and a double 1.0 gives "1".
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + (value is float ? "F" : string.Empty);
		}
		/// <summary>
		/// A negative number is parenthesized, or "(T)-1" would read as a subtraction.
		/// </summary>
		string GetCastTargetCode(Expression target) {
			string code = GenerateExpressionCode(target);
			return code.StartsWith("-") ? "(" + code + ")" : code;
		}
		/// <summary>
		/// A null sequence gives an empty string, which leaves empty parentheses in calls.
		/// </summary>
		string GetList(IEnumerable<Expression> expressions) {
			List<string> items = new List<string>();
			if (expressions != null)
				foreach (Expression expression in expressions)
					items.Add(GenerateExpressionCode(expression));
			return string.Join(", ", items);
		}
		/// <summary>
		/// A nullable, array or pointer type is written after its element type ("int?", "int[,]", "int*");
		/// a built-in type is written as its keyword, a nested type after its qualifier ("List&lt;int&gt;.Enumerator").
		/// </summary>
		string GetTypeCode(TypeReferenceExpression type) {
			if (type == null)
				return string.Empty;
			// The name is already in keyword form: "System.Int32" with no qualifier gives "int".
			string name = GetQualifiedName(type.NameQualifier, GetSimpleTypeName(type.Name));
			// For nullable, array and pointer types BaseType is the element type; without one the
			// type's own name is used.
			string baseType = type.BaseType != null ? GetTypeCode(type.BaseType) : name;
			if (type.IsNullable)
				return baseType + "?";
			// Rank must be at least one: rank 2 gives "int[,]", rank 1 "int[]". Nullable is
			// checked before array and pointer.
			if (type.IsArrayType)
				return baseType + "[" + new string(',', type.Rank - 1) + "]";
			if (type.TypeReferenceType == TypeReferenceType.PointerType)
				return baseType + "*";
			// E.g. "List" with the argument "System.Int32" gives "List<int>".
			return type.IsGeneric ? name + "<" + GetList(type.TypeArguments) + ">" : name;
		}
		string GetMemberType(Member member) {
			if (member.MemberTypeReference != null)
				return GetTypeCode(member.MemberTypeReference);
			// A type reference wins over the type string; an empty type string is taken as "void".
			return string.IsNullOrEmpty(member.MemberType) ? "void" : GetSimpleTypeName(member.MemberType);
		}
		#endregion

		#region Elements
		static void WriteLine(StringBuilder code, int indent, string text) {
			code.Append('\t', indent).Append(text).Append(STR_LineEnd);
		}
		static string[] SplitLines(string text) {
			// CRLF is folded to LF before splitting, and a trailing empty piece is dropped so text
			// ending in a line end adds no blank line: "a\r\nb\r\n" gives two lines. Empty text
			// still gives one empty line.
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			if (lines.Length > 1 && lines[lines.Length - 1].Length == 0)
				Array.Resize(ref lines, lines.Length - 1);
			return lines;
		}
		void WriteElement(StringBuilder code, LanguageElement element, int indent) {
			if (element == null)
				return;
			switch (element.ElementType) {
				case LanguageElementType.ElementList:
					// A list only groups nodes: it adds no braces and no indent.
					WriteNodes(code, element, indent);
					break;
				case LanguageElementType.XmlDocComment:
					// The whole comment is built as one XML string first, so line breaks inside
					// text nodes become separate "///" lines.
					StringBuilder xml = new StringBuilder();
					foreach (LanguageElement node in element.Nodes)
						WriteXml(xml, node);
					foreach (string line in SplitLines(xml.ToString()))
						WriteLine(code, indent, "/// " + line);
					break;
				case LanguageElementType.AttributeSection:
					List<string> attributes = new List<string>();
					foreach (LanguageElement attribute in element.Nodes)
						attributes.Add(GetAttributeCode(attribute as Attribute));
					// All attributes of one section share a bracket pair, e.g. "[Serializable,
					// Obsolete("x")]".
					WriteLine(code, indent, "[" + string.Join(", ", attributes) + "]");
					break;
				case LanguageElementType.SnippetCodeElement:
					foreach (string line in SplitLines(((SnippetCodeElement)element).Code))
						WriteLine(code, indent, line);
					break;
				case LanguageElementType.GenericModifier:
					WriteLine(code, indent, GetGenericModifierCode((GenericModifier)element));
					break;
				case LanguageElementType.Method:
				case LanguageElementType.MethodPrototype:
					WriteMethod(code, (Method)element, indent);
					break;
				case LanguageElementType.Property:
					// Properties always get a block, so their accessors are written inside braces.
					WriteMember(code, (Member)element, indent, GetPropertyHeader((Property)element), true);
					break;
				case LanguageElementType.Event:
					// An event with no child nodes is written as a declaration ending in ";", with
					// no add or remove block.
					WriteMember(code, (Member)element, indent, "event " + GetMemberType((Member)element) + " " + element.Name, element.NodeCount > 0);
					break;
				case LanguageElementType.PropertyGet:
				case LanguageElementType.PropertySet:
				case LanguageElementType.EventAdd:
				case LanguageElementType.EventRemove:
					WriteAccessor(code, (Accessor)element, indent);
					break;
				case LanguageElementType.Return:
					WriteStatement(code, indent, "return", ((Return)element).Expression);
					break;
				case LanguageElementType.Throw:
					WriteStatement(code, indent, "throw", ((Throw)element).Expression);
					break;
				case LanguageElementType.MethodCall:
					MethodCall call = (MethodCall)element;
					WriteLine(code, indent, GenerateExpressionCode(call.Qualifier) + "(" + GetList(call.Arguments) + ");");
					break;
				case LanguageElementType.Assignment:
					Assignment assignment = (Assignment)element;
					WriteLine(code, indent, GenerateExpressionCode(assignment.LeftSide) + " = " + GenerateExpressionCode(assignment.Expression) + ";");
					break;
				case LanguageElementType.Statement:
					WriteLine(code, indent, GenerateExpressionCode(((ExpressionStatement)element).Expression) + ";");
					break;
				default:
					// A bare expression is written without a semicolon; any other unhandled
					// element throws.
					if (element is Expression)
						WriteLine(code, indent, GenerateExpressionCode((Expression)element));
					else
						throw new NotSupportedException("C# code is not generated for " + element.ElementType);
					break;
			}
		}
		void WriteNodes(StringBuilder code, LanguageElement element, int indent) {
			foreach (LanguageElement node in element.Nodes)
				WriteElement(code, node, indent);
		}
		void WriteStatement(StringBuilder code, int indent, string keyword, Expression expression) {
			// A missing expression gives "return;" or "throw;".
			WriteLine(code, indent, expression == null ? keyword + ";" : keyword + " " + GenerateExpressionCode(expression) + ";");
		}
		void WriteBlock(StringBuilder code, LanguageElement element, int indent) {
			// Braces stay at the parent's indent while children go one level deeper.
			WriteLine(code, indent, "{");
			WriteNodes(code, element, indent + 1);
			WriteLine(code, indent, "}");
		}
		static void WriteXml(StringBuilder xml, LanguageElement node) {
			// Text nodes are appended as they are, with no escaping.
			if (node is XmlText) {
				xml.Append(node.Name);
				return;
			}
			xml.Append('<').Append(node.Name);
			foreach (LanguageElement attribute in node.DetailNodes)
				if (attribute is XmlAttribute)
					xml.Append(' ').Append(attribute.Name).Append("=\"").Append(((XmlAttribute)attribute).Value).Append('"');
			// A childless element closes itself, e.g. <see cref="X"/>.
			if (node.NodeCount == 0) {
				xml.Append("/>");
				return;
			}
			xml.Append('>');
			foreach (LanguageElement child in node.Nodes)
				WriteXml(xml, child);
			xml.Append("</").Append(node.Name).Append('>');
		}
		string GetAttributeCode(Attribute attribute) {
			// With no arguments the attribute is written by name alone, with no parentheses.
			if (attribute.Arguments == null || attribute.Arguments.Count == 0)
				return attribute.Name;
			return attribute.Name + "(" + GetList(attribute.Arguments) + ")";
		}
		static string GetGenericModifierCode(GenericModifier modifier) {
			List<string> names = new List<string>();
			foreach (TypeParameter typeParameter in modifier.TypeParameters)
				names.Add(typeParameter.Name);
			// E.g. type parameters T and U give "<T, U>".
			return "<" + string.Join(", ", names) + ">";
		}
		static string GetModifiers(AccessSpecifiedElement element) {
			StringBuilder result = new StringBuilder();
			// A default visibility writes no access keyword at all.
			if (!element.IsDefaultVisibility)
				switch (element.Visibility) {
					case MemberVisibility.Public: result.Append("public "); break;
					case MemberVisibility.Private: result.Append("private "); break;
					case MemberVisibility.Protected: result.Append("protected "); break;
					case MemberVisibility.Internal: result.Append("internal "); break;
					case MemberVisibility.ProtectedFriend: result.Append("protected internal "); break;
					case MemberVisibility.None:
						// An implicit interface implementation is public in C#.
						if (element is Member && ((Member)element).ImplementsExpressions.Count > 0)
							result.Append("public ");
						break;
				}
			// Modifiers come in a fixed order after the access keyword, e.g. "public static " or
			// "protected override ".
			if (element.IsNew) result.Append("new ");
			if (element.IsStatic) result.Append("static ");
			if (element.IsAbstract) result.Append("abstract ");
			if (element.IsVirtual) result.Append("virtual ");
			if (element.IsSealed) result.Append("sealed ");
			if (element.IsOverride) result.Append("override ");
			if (element.IsExtern) result.Append("extern ");
			return result.ToString();
		}
		string GetParameters(MemberWithParameters member) {
			List<string> parameters = new List<string>();
			foreach (LanguageElement node in member.Parameters) {
				Param parameter = (Param)node;
				// Parameters with any other direction get no prefix.
				string direction = parameter.Direction == ArgumentDirection.Out ? "out " : parameter.Direction == ArgumentDirection.Ref ? "ref "
					: parameter.Direction == ArgumentDirection.ParamArray ? "params " : string.Empty;
				string defaultValue = parameter.DefaultValueExpression != null ? " = " + GenerateExpressionCode(parameter.DefaultValueExpression) : string.Empty;
				// E.g. an int parameter "count" whose default is the primitive 0 gives "int count
				// = 0".
				parameters.Add(direction + GetMemberType(parameter) + " " + parameter.Name + defaultValue);
			}
			return string.Join(", ", parameters);
		}
		string GetPropertyHeader(Property property) {
			string header = GetMemberType(property) + " " + property.Name;
			// Index parameters follow the property's own name in brackets.
			return property.IsIndexed ? header + "[" + GetParameters(property) + "]" : header;
		}
		/// <summary>
		/// Abstract and external members and members of an interface have no body of their own.
		/// </summary>
		static bool HasNoBody(AccessSpecifiedElement member) {
			return member.IsAbstract || member.IsExtern || member.Parent is Interface;
		}
		void WriteMember(StringBuilder code, Member member, int indent, string header, bool hasBlock) {
			// A null doc comment writes nothing, because WriteElement ignores null.
			WriteElement(code, member.DocComment, indent);
			foreach (LanguageElement section in member.AttributeSections)
				WriteElement(code, section, indent);
			// A member without a block becomes a single declaration line ending in ";".
			if (!hasBlock) {
				WriteLine(code, indent, GetModifiers(member) + header + ";");
				return;
			}
			WriteLine(code, indent, GetModifiers(member) + header);
			WriteBlock(code, member, indent);
		}
		/// <summary>
		/// A constructor calls the constructor its initializer names: its own type's through this,
		/// any other through base.
		/// </summary>
		void WriteMethod(StringBuilder code, Method method, int indent) {
			string header;
			// An initializer named like the constructor gives "this", e.g. "Point(int x) :
			// this(0)"; any other name gives "base".
			if (method.MethodType == MethodTypeEnum.Constructor) {
				header = method.Name + "(" + GetParameters(method) + ")";
				foreach (LanguageElement node in method.DetailNodes) {
					ConstructorInitializer initializer = node as ConstructorInitializer;
					if (initializer != null)
						header += (initializer.Name == method.Name ? " : this(" : " : base(") + GetList(initializer.Arguments) + ")";
				}
			}
			else if (method.MethodType == MethodTypeEnum.Finalizer || method.MethodType == MethodTypeEnum.Destructor)
				header = "~" + method.Name.TrimStart('~') + "()";
			else {
				// Type parameters go between the name and the parameter list: "T Get<T>(int i)".
				header = GetMemberType(method) + " " + method.Name;
				if (method.GenericModifier != null)
					header += GetGenericModifierCode(method.GenericModifier);
				header += "(" + GetParameters(method) + ")";
			}
			// A prototype never gets a block. GenerateCodeBlock forces one even for abstract,
			// external or interface members.
			bool hasBlock = !(method is MethodPrototype) && (method.GenerateCodeBlock || !HasNoBody(method));
			WriteMember(code, method, indent, header, hasBlock);
		}
		void WriteAccessor(StringBuilder code, Accessor accessor, int indent) {
			// Any accessor that is not a get, set or add is written as "remove".
			string keyword = accessor is Get ? "get" : accessor is Set ? "set" : accessor is EventAdd ? "add" : "remove";
			AccessSpecifiedElement member = accessor.Parent as AccessSpecifiedElement;
			// Only an empty accessor of a bodyless member becomes "get;"; an empty accessor
			// elsewhere still gets an empty brace block.
			if (accessor.NodeCount == 0 && member != null && HasNoBody(member)) {
				WriteLine(code, indent, GetModifiers(accessor) + keyword + ";");
				return;
			}
			WriteLine(code, indent, GetModifiers(accessor) + keyword);
			WriteBlock(code, accessor, indent);
		}
		#endregion
	}
}
