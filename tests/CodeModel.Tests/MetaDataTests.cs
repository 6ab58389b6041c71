/*
 * Reads this test assembly's own metadata through a MetaDataScope and checks what the info
 * interfaces report: signatures, modifiers, IL instructions, locals, accessors and generic method
 * calls. It also checks how MetaDataHelper turns that information into code model elements. The
 * sample types at the top exist only to give each check something to read. Each test opens its own
 * scope and disposes it with using.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using DevExpress.CodeRush.StructuralParser;
using DevExpress.ZenmeRix.MetaData;
using Xunit;

namespace CodeModel.Tests {
	public class MetaDataSample {
		public int Count;
		public event EventHandler Changed;
		public string Text { get { return null; } set { } }
		/// <summary>
		/// Generic, static, with a by-ref parameter and a local copy of it; the test expects the
		/// body's first local to be an int.
		/// </summary>
		public static T Echo<T>(T value, ref int hits) {
			int local = hits;
			hits = local + 1;
			return value;
		}
		public int UseEcho() {
			int hits = 0;
			// The explicit Echo<int> call puts a call to a generic instantiation into the body,
			// which the spec test finds.
			return Echo<int>(5, ref hits);
		}
	}
	public abstract class MetaDataBase {
	}
	public sealed class MetaDataSealed : MetaDataBase, IDisposable {
		public void Dispose() {
		}
		[Obsolete]
		public List<int>.Enumerator Walk(int digits = 2, params string[] names) {
			return default(List<int>.Enumerator);
		}
	}

	public class MetaDataTests {
		static MetaDataScope OpenScope() {
			return new MetaDataScope(typeof(MetaDataSample).Assembly.Location);
		}
		static ITypeInfo SampleType(MetaDataScope scope) {
			return scope.FindType(typeof(MetaDataSample).FullName);
		}
		/// <summary>
		/// Single throws if the name is missing or overloaded, so each name used must be unique in
		/// the type.
		/// </summary>
		static IMethodInfo Method(ITypeInfo type, string name) {
			return type.GetMethods().Single(m => m.Name == name);
		}

		[Fact]
		public void MethodInfoReadsSignatureBodyAndLocals() {
			using(MetaDataScope scope = OpenScope()) {
				IMethodInfo echo = Method(SampleType(scope), "Echo");
				Assert.True(echo.IsStatic && echo.IsGeneric && !echo.IsVirtual);
				Assert.Equal(Visibility.Public, echo.Visibility);
				Assert.Equal("T", echo.ReturnType.Name);
				Assert.Equal(new[] { "value", "hits" }, echo.Parameters.Select(p => p.Name));
				Assert.True(echo.Parameters[1].Type.IsByRef);
				Assert.Equal("T", echo.GenericArguments.Single().Name);
				Assert.Equal("System.Int32", echo.LocalVariables[0].Type.FullName);
				// The last instruction of the read body is the return.
				Assert.Equal(OpCodes.Ret, echo.Instructions.Last().OpCode);
			}
		}

		[Fact]
		public void AccessorsKnowTheirPropertyAndEvent() {
			using(MetaDataScope scope = OpenScope()) {
				ITypeInfo type = SampleType(scope);
				// Accessors are looked up by the names the compiler gives them, get_Text and
				// add_Changed.
				IMethodInfo getter = Method(type, "get_Text");
				Assert.True(getter.IsPropertyGetter && !getter.IsPropertySetter);
				Assert.Equal("Text", getter.Properties.Single().Name);
				IMethodInfo adder = Method(type, "add_Changed");
				Assert.True(adder.IsEventAddOn && !adder.IsEventRemoveOn);
				Assert.Equal("Changed", adder.Events.Single().Name);
			}
		}

		[Fact]
		public void MethodSpecInfoAnswersNameAndArguments() {
			using(MetaDataScope scope = OpenScope()) {
				// Exactly one call instruction whose operand reads as a method; for the generic
				// call it reports Echo with int as its argument.
				IMethodInfo spec = Method(SampleType(scope), "UseEcho").Instructions
					.Where(i => i.OpCode == OpCodes.Call).Select(i => i.Operand).OfType<IMethodInfo>().Single();
				Assert.Equal("Echo", spec.Name);
				Assert.Equal("System.Int32", spec.GenericArguments.Single().FullName);
			}
		}

		[Fact]
		public void MetaDataHelperBuildsCodeModelElements() {
			using(MetaDataScope scope = OpenScope()) {
				ITypeInfo type = SampleType(scope);
				// Types come back fully qualified (System.Int32), and a by-ref parameter becomes
				// ArgumentDirection.Ref.
				Method echo = MetaDataHelper.GetMethod(Method(type, "Echo"));
				Assert.Equal("T", echo.MemberTypeReference.Name);
				Param hits = (Param)echo.Parameters[1];
				Assert.Equal("hits", hits.Name);
				Assert.Equal(ArgumentDirection.Ref, hits.Direction);
				Assert.Equal("System.Int32", hits.MemberTypeReference.Name);
				Property text = MetaDataHelper.GetProperty(type.GetProperties().Single());
				Assert.Equal("Text", text.Name);
				Assert.Equal("System.String", text.MemberTypeReference.Name);
				Variable count = MetaDataHelper.GetField(type.GetFields().Single(f => f.Name == "Count"));
				Assert.Equal("System.Int32", count.MemberTypeReference.Name);
				Event changed = MetaDataHelper.GetEvent(type.GetEvents().Single());
				Assert.Equal("System.EventHandler", changed.MemberTypeReference.Name);
				TypeDeclaration declaration = MetaDataHelper.GetTypeDeclaration(type);
				Assert.Equal("MetaDataSample", declaration.Name);
				Assert.Contains(declaration.Nodes.OfType<Method>(), m => m.Name == "UseEcho");
			}
		}

		[Fact]
		public void TypeDeclarationKeepsAncestorsModifiersAttributesAndDefaults() {
			using(MetaDataScope scope = OpenScope()) {
				Assert.True(MetaDataHelper.GetTypeDeclaration(scope.FindType(typeof(MetaDataBase).FullName)).IsAbstract);
				TypeDeclaration type = MetaDataHelper.GetTypeDeclaration(scope.FindType(typeof(MetaDataSealed).FullName));
				Assert.True(type.IsSealed);
				Assert.Equal(typeof(MetaDataBase).FullName, type.PrimaryAncestorType.Name);
				Assert.Equal("System.IDisposable", type.SecondaryAncestorTypes.Single().Name);
				Method walk = type.Nodes.OfType<Method>().Single(m => m.Name == "Walk");
				// For a nested type of a closed generic, the outer type appears as the name
				// qualifier.
				Assert.Equal("System.Collections.Generic.List", walk.MemberTypeReference.NameQualifier.Name);
				Assert.Contains(walk.Attributes.SelectMany(section => section.Nodes), a => a.Name == "System.ObsoleteAttribute");
				Param digits = (Param)walk.Parameters[0];
				Assert.True(digits.IsOptional);
				// The default value is read back as the boxed int 2.
				Assert.Equal(2, ((PrimitiveExpression)digits.DefaultValueExpression).PrimitiveValue);
				Assert.Equal(ArgumentDirection.ParamArray, ((Param)walk.Parameters[1]).Direction);
			}
		}
	}
}
