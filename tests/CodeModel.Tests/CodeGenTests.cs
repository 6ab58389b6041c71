using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DevExpress.CodeRush.StructuralParser;
using DevExpress.CodeRush.StructuralParser.Helpers;
using DevExpress.ZenmeRix.MetaData;
using Microsoft.CSharp;
using Xunit;

namespace CodeModel.Tests {
	// A host property that answers only its name.
	class DteProperty : RealProxy {
		/// <summary>
		/// The only value this proxy ever hands back.
		/// </summary>
		readonly string name;
		/// <summary>
		/// Passing the interface type to RealProxy is what lets GetTransparentProxy be cast to
		/// EnvDTE.Property below.
		/// </summary>
		public DteProperty(string name) : base(typeof(EnvDTE.Property)) { this.name = name; }
		/// <summary>
		/// Every member call on the transparent proxy arrives here as a message. Only the Name
		/// getter ("get_Name") gets a value; any other member returns null, with no out arguments
		/// (null, 0) and the caller's context.
		/// </summary>
		public override IMessage Invoke(IMessage msg) {
			IMethodCallMessage call = (IMethodCallMessage)msg;
			return new ReturnMessage(call.MethodName == "get_Name" ? name : null, null, 0, call.LogicalCallContext, call);
		}
	}
	// A host property collection: 1-based, and a missing name throws, as the host's does.
	class DteProperties : EnvDTE.Properties {
		readonly List<EnvDTE.Property> items;
		/// <summary>
		/// Each name becomes its own proxy, cast to the interface, kept in the given order.
		/// </summary>
		public DteProperties(params string[] names) { items = names.Select(n => (EnvDTE.Property)new DteProperty(n).GetTransparentProxy()).ToList(); }
		/// <summary>
		/// An int index is 1-based, so Item(1) is items[0]. A string index goes through First,
		/// which throws InvalidOperationException when no property has that name; the wrapper test
		/// expects null instead.
		/// </summary>
		public EnvDTE.Property Item(object index) => index is int i ? items[i - 1] : items.First(p => p.Name == (string)index);
		public int Count => items.Count;
		public object Application => null;
		public object Parent => null;
		public EnvDTE.DTE DTE => null;
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
	// A cached type that is also its own priority and file cache.
	class CachedType : ICachedMemberType, IPriority, IFileCacheProvider {
		/// <summary>
		/// Starts loaded with one method "M", so a freshly registered type already has members.
		/// </summary>
		public IElementCollection Members = new IElementCollection { new Method("M") };
		/// <summary>
		/// Counts UpdatePriority calls since the last ResetToDefault; the release policies in the
		/// manager test read it.
		/// </summary>
		public int Uses;
		public bool CanReleaseMembers() => true;
		/// <summary>
		/// After a release, MembersAreReleasedWithoutLock reports true, because it only checks
		/// Members for null.
		/// </summary>
		public void ReleaseMembers() => Members = null;
		public void SetMembers(IElementCollection members) => Members = members;
		public bool MembersAreReleasedWithoutLock => Members == null;
		public void ResetToDefault() => Uses = 0;
		public void UpdatePriority() => Uses++;
		/// <summary>
		/// Ignores its argument and builds a fresh one-method collection on every call, so a reload
		/// always yields exactly one member.
		/// </summary>
		public IElementCollection LoadMembers(ICachedMemberType type) => new IElementCollection { new Method("M") };
	}
	// Read from this assembly's metadata: optional parameters with default values (also an enum's and a struct's), a params array
	// and nested types of generic types.
	public interface IRounder {
		/// <summary>
		/// The defaults cover a number, a string, a null object, an enum value, a struct default
		/// and a params array, each of which must come back through metadata.
		/// </summary>
		void Round(double value, int digits = 2, string unit = "mm", object tag = null, MidpointRounding mode = MidpointRounding.AwayFromZero,
			System.Threading.CancellationToken token = default(System.Threading.CancellationToken), params int[] extra);
		/// <summary>
		/// Both types are nested in closed generic types, so the generator must write the outer
		/// type with its arguments.
		/// </summary>
		List<int>.Enumerator Digits(Dictionary<string, int>.KeyCollection keys);
	}

	/// <summary>
	/// Tests in one xUnit collection run one after another, not in parallel.
	/// </summary>
	[Collection("PlugIn")]
	public class CodeGenTests {
		/// <summary>
		/// xUnit makes a new instance for every test, so the plug-in is started before each one.
		/// </summary>
		public CodeGenTests() { new DevExpress.CodeRush.Core.PlugIn().Start(new Host.HostDTE()); }
		static string Gen(LanguageElement element) => ParserServices.LanguageService.GenerateElement(element);
		/// <summary>
		/// Returns the child so calls can nest, e.g. In(In(file, ns), cls) yields cls placed inside
		/// ns inside file.
		/// </summary>
		static T In<T>(LanguageElement parent, T child) where T : LanguageElement {
			parent.AddNode(child);
			return child;
		}
		/// <summary>
		/// Type arguments are added in the order given, so Type("Dictionary", a, b) is
		/// Dictionary&lt;a, b&gt;.
		/// </summary>
		static TypeReferenceExpression Type(string name, params TypeReferenceExpression[] arguments) {
			TypeReferenceExpression result = new TypeReferenceExpression(name);
			foreach (TypeReferenceExpression argument in arguments)
				result.AddTypeArgument(argument);
			return result;
		}
		/// <summary>
		/// Besides IsNullable, the base type is set to a plain reference of the same name; with
		/// this, the first test expects "int?" in the output.
		/// </summary>
		static TypeReferenceExpression Nullable(string name) {
			TypeReferenceExpression result = new TypeReferenceExpression(name) { IsNullable = true };
			result.SetBaseTypeAfterCreation(new TypeReferenceExpression(name));
			return result;
		}
		/// <summary>
		/// Each tuple becomes a Param whose type is both its member type and a detail node; all are
		/// added in one AddParameters call, keeping tuple order.
		/// </summary>
		static T With<T>(T member, params (string name, TypeReferenceExpression type)[] parameters) where T : MemberWithParameters {
			LanguageElementCollection list = new LanguageElementCollection();
			foreach (var (name, type) in parameters) {
				Param param = new Param(name) { MemberTypeReference = type };
				param.AddDetailNode(type);
				list.Add(param);
			}
			member.AddParameters(list);
			return member;
		}
		/// <summary>
		/// Named "Base" to match the base class built in the first test; only the visibility
		/// varies.
		/// </summary>
		static Method Ctor(MemberVisibility visibility) => new Method("Base") { MethodType = MethodTypeEnum.Constructor, Visibility = visibility };
		/// <summary>
		/// Compiles in memory against the given references. Warnings are ignored, and the assertion
		/// lists the error texts so a failure shows them.
		/// </summary>
		static void AssertCompiles(string code, params string[] references) {
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(references), code);
			Assert.Empty(results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ErrorText));
		}
		/// <summary>
		/// Finds the type by its full name in the scope and builds a lite element from it. The cast
		/// lets callers use AllChildren or ToLanguageElement.
		/// </summary>
		static IElement FrameworkType(MetaDataScope scope, Type type) => (IElement)new LiteMetaDataConverter().BuildType(scope.FindType(type.FullName));
		/// <summary>
		/// Builds the statement "throw new NotImplementedException();" that the tests put into
		/// generated bodies.
		/// </summary>
		static Throw NotImplemented() => new Throw { Expression = new ObjectCreationExpression(new TypeReferenceExpression("NotImplementedException")) };

		// namespace Lib { class Base<T> { public Base(Dictionary<int?, T> map, T value); /// <summary>...</summary> [Obsolete("old")]
		//   protected Base(System.Int32 count); private Base(); } }   namespace App { class Derived : Base<string> { } }
		[Fact]
		public void GetConstructorsCodeMapsGenericArgumentsKeepsNullablesAndCopiesDocCommentAndAttributes() {
			// Base lives in namespace Lib in its own file, and Derived in App in another, so the
			// helper must map across files.
			Class baseClass = In(In(new SourceFile("Base.cs"), new Namespace("Lib")), new Class("Base"));
			baseClass.SetGenericModifier(new GenericModifier(new TypeParameterCollection { new TypeParameter("T") }));
			// Both parameters use T, so with Derived : Base<string> the expected output has string
			// in both places.
			Method first = In(baseClass, With(Ctor(MemberVisibility.Public),
				("map", Type("System.Collections.Generic.Dictionary", Nullable("int"), Type("T"))), ("value", Type("T"))));
			Method second = In(baseClass, With(Ctor(MemberVisibility.Protected), ("count", Type("System.Int32"))));
			XmlDocComment doc = new XmlDocComment();
			XmlDocElement summary = In(doc, new XmlDocElement("summary"));
			In(summary, new XmlText("Creates a "));
			In(summary, new XmlDocElement("see")).AddAttribute(new XmlAttribute("cref", "Base"));
			In(summary, new XmlText(" as Base does."));
			second.SetDocComment(doc);
			AttributeSection section = new AttributeSection();
			// The primitive's text includes its quotes, so the attribute is written as
			// Obsolete("old").
			section.AddAttribute(new DevExpress.CodeRush.StructuralParser.Attribute { Name = "Obsolete", Arguments = new ExpressionCollection { new PrimitiveExpression("\"old\"", SourceRange.Empty) } });
			second.AddAttributeSection(section);
			// The expected text holds only two constructors, so this private one produces nothing.
			Method hidden = In(baseClass, Ctor(MemberVisibility.Private));
			Class derived = In(In(new SourceFile("Derived.cs"), new Namespace("App")), new Class("Derived"));
			derived.PrimaryAncestorType = Type("Base", Type("string"));

			// Filled by the helper; in the expected result the qualified Dictionary is written
			// short and its namespace comes first in the list, followed by System.
			List<string> namespaces = new List<string>();
			// The output starts with a new line. The first constructor gets the «Caret»
			// placeholder and the second a «Marker». Base's name in the doc comment, both in the
			// cref and in the text, becomes Derived, and System.Int32 becomes int.
			string code = MissingConstructorsHelper.GetConstructorsCode(new IElementCollection { first, second, hidden }, derived, false, namespaces);
			Assert.Equal(Environment.NewLine
				+ "public Derived(Dictionary<int?, string> map, string value) : base(map, value)\r\n{\r\n\t«Caret»\r\n}\r\n"
				+ "/// <summary>Creates a <see cref=\"Derived\"/> as Derived does.</summary>\r\n[Obsolete(\"old\")]\r\n"
				+ "protected Derived(int count) : base(count)\r\n{\r\n\t«Marker»\r\n}\r\n", code);
			Assert.Equal(new[] { "System.Collections.Generic", "System" }, namespaces);
			// The source doc comment still says Base, so the helper rewrote a copy, not the
			// original.
			Assert.Contains("<see cref=\"Base\"/> as Base does.", Gen(doc));
		}

		// abstract class Shape { public abstract double Area(int scale); protected virtual void Notify(string text) { } }
		[Fact]
		public void ImplementMemberOverridesAbstractAndVirtualVoidMethodsAndAddThrowStatementNodeFillsTheBody() {
			// Shape is abstract and in a file; Circle has no ancestor set, and the helper works
			// from the member alone.
			Class shape = In(new SourceFile("Shape.cs"), new Class("Shape") { IsAbstract = true });
			Method area = In(shape, With(new Method("double", "Area") { Visibility = MemberVisibility.Public, IsAbstract = true }, ("scale", Type("int"))));
			Method notify = In(shape, With(new Method("void", "Notify") { Visibility = MemberVisibility.Protected, IsVirtual = true }, ("text", Type("string"))));
			Class circle = new Class("Circle");

			// The abstract method becomes a public override with an empty body.
			Member areaOverride = MemberImplementationHelper.ImplementMember(circle, area, false, false);
			Assert.Equal("public override double Area(int scale)\r\n{\r\n}\r\n", Gen(areaOverride));
			// The source member keeps its own modifiers; only the generated member is an override.
			Assert.True(area.IsAbstract && !area.IsOverride);
			// The throw goes into the override's body, giving the second expected text.
			MemberImplementationHelper.AddThrowStatementNode(areaOverride, NotImplemented());
			Assert.Equal("public override double Area(int scale)\r\n{\r\n\tthrow new NotImplementedException();\r\n}\r\n", Gen(areaOverride));
			// A virtual void method is overridden with a body that calls the base method with the
			// same arguments.
			Assert.Equal("protected override void Notify(string text)\r\n{\r\n\tbase.Notify(text);\r\n}\r\n",
				Gen(MemberImplementationHelper.ImplementMember(circle, notify, false, false)));
		}

		// interface IStore { int Count { get; } event EventHandler Changed; }
		[Fact]
		public void ImplementMemberWritesExplicitInterfacePropertyAndEventAndAddThrowStatementNodeFillsTheAccessor() {
			// An interface property with only a getter, and an event, both implemented explicitly
			// below.
			Interface store = In(new SourceFile("IStore.cs"), new Interface("IStore"));
			Property count = In(store, new Property("int", "Count"));
			In(count, new Get());
			Event changed = In(store, new Event("Changed") { MemberTypeReference = Type("EventHandler") });
			Class impl = new Class("Store");

			// With both flags true the result is an explicit implementation, named through its
			// implements expression as "IStore.Count".
			Member countImpl = MemberImplementationHelper.ImplementMember(impl, count, true, true);
			Assert.Equal("IStore.Count", countImpl.ImplementsExpressions.Single().Name);
			// The property has no body of its own, so the expected text shows the throw inside its
			// get accessor.
			MemberImplementationHelper.AddThrowStatementNode(countImpl, NotImplemented());
			Assert.Equal("int IStore.Count\r\n{\r\n\tget\r\n\t{\r\n\t\tthrow new NotImplementedException();\r\n\t}\r\n}\r\n", Gen(countImpl));
			// An explicit event is written with empty add and remove accessors.
			Assert.Equal("event EventHandler IStore.Changed\r\n{\r\n\tadd\r\n\t{\r\n\t}\r\n\tremove\r\n\t{\r\n\t}\r\n}\r\n",
				Gen(MemberImplementationHelper.ImplementMember(impl, changed, true, true)));
		}

		[Fact]
		public void AttributedLiteMethodConvertsWithItsAttributeVisibleToTheGenerator() {
			Method method = (Method)LanguageElementConverter.ConvertElement(new TMethod { Name = "Sum", ElementType = LanguageElementType.Method,
				Visibility = MemberVisibility.Public, Type = new LiteTypeReferenceExpression("void"),
				Attributes = new AttributeElementCollection { new TAttribute { Name = "Obsolete", ElementType = LanguageElementType.Attribute } } });
			Assert.Equal("[Obsolete]\r\npublic void Sum()\r\n{\r\n}\r\n", Gen(method));
			// The converted attribute is also reachable through IHasAttributes, not only in the
			// text.
			Assert.Equal("Obsolete", ((IHasAttributes)method).Attributes[0].Name);
		}

		// class Resource : IDisposable, IShape { void IDisposable.Dispose() { } public void Draw(int scale) { } }, IDisposable read from
		// metadata as a lite and as a fat element
		[Fact]
		public void ImplementMemberOfAMetadataAndOfAnImplicitInterfaceMemberCompiles() {
			// IShape.Draw takes System.Int32, which the implicit implementation writes as int.
			Interface shape = In(new SourceFile("IShape.cs"), new Interface("IShape"));
			Method draw = In(shape, With(new Method("void", "Draw"), ("scale", Type("System.Int32"))));
			Class resource = new Class("Resource");
			// An interface member with the explicit flag false becomes a public method.
			string code = Gen(MemberImplementationHelper.ImplementMember(resource, draw, true, false));
			Assert.Equal("public void Draw(int scale)\r\n{\r\n}\r\n", code);
			// IDisposable is read from the core library's file; both its lite child and the first
			// node of its converted element must give the same explicit Dispose.
			using (MetaDataScope scope = new MetaDataScope(typeof(IDisposable).Assembly.Location)) {
				IElement disposable = FrameworkType(scope, typeof(IDisposable));
				foreach (IElement dispose in new[] { disposable.AllChildren.Single(), disposable.ToLanguageElement().Nodes[0] })
					Assert.Equal("void IDisposable.Dispose()\r\n{\r\n}\r\n", Gen(MemberImplementationHelper.ImplementMember(resource, (IMemberElement)dispose, true, true)));
			}
			// IRounder is read from this test assembly; each method gets a throw body and is
			// appended to code.
			using (MetaDataScope scope = new MetaDataScope(typeof(IRounder).Assembly.Location))
				foreach (Method method in FrameworkType(scope, typeof(IRounder)).ToLanguageElement().Nodes) {
					Member member = MemberImplementationHelper.ImplementMember(resource, method, true, false);
					MemberImplementationHelper.AddThrowStatementNode(member, NotImplemented());
					code += Gen(member);
				}
			// An enum default comes back as a cast of its underlying number, a struct default as
			// default(...), and outer types are fully qualified.
			Assert.Contains("public void Round(double value, int digits = 2, string unit = \"mm\", object tag = null, System.MidpointRounding mode = (System.MidpointRounding)1, "
				+ "System.Threading.CancellationToken token = default(System.Threading.CancellationToken), params int[] extra)", code);
			Assert.Contains("public System.Collections.Generic.List<int>.Enumerator Digits(System.Collections.Generic.Dictionary<string, int>.KeyCollection keys)", code);
			// Compiled against this assembly so CodeModel.Tests.IRounder resolves; Dispose is
			// added by hand because code holds only Draw and the IRounder members.
			AssertCompiles("using System; interface IShape { void Draw(int scale); } class Resource : IDisposable, IShape, CodeModel.Tests.IRounder {\n"
				+ "void IDisposable.Dispose()\r\n{\r\n}\r\n" + code + "}", typeof(IRounder).Assembly.Location);
		}

		// class Names : Collection<string> { }, Collection<T> read from metadata
		[Fact]
		public void MissingConstructorsOfAGenericBaseFromMetadataCompile() {
			// Names derives from Collection<string>, so T in the base constructors maps to string.
			Class names = new Class("Names") { PrimaryAncestorType = Type("Collection", Type("string")) };
			IElementCollection constructors = new IElementCollection();
			using (MetaDataScope scope = new MetaDataScope(typeof(IDisposable).Assembly.Location))
				constructors.AddRange(FrameworkType(scope, typeof(Collection<>)).AllChildren.Where(c => (c as IMethodElement)?.IsConstructor == true));
			string code = MissingConstructorsHelper.GetConstructorsCode(constructors, names, true);
			Assert.Contains("public Names(IList<string> list) : base(list)", code);
			// The placeholders are not C#, so they are removed before compiling.
			AssertCompiles("using System.Collections.Generic; using System.Collections.ObjectModel; class Names : Collection<string> {\n"
				+ code.Replace(MissingConstructorsHelper.STR_Caret, "").Replace(MissingConstructorsHelper.STR_Marker, "") + "}");
		}

		[Fact]
		public void CommentBuilderWritesTheLanguagesComment() {
			Assert.Equal("// TODO: check", new CommentBuilder("CSharp").GetComment("TODO: ", "check"));
			Assert.Equal("' TODO", new CommentBuilder("Basic").GetComment("TODO"));
		}

		[Fact]
		public void TypeMembersManagerReleasesByPolicyReloadsAndCountsOnce() {
			// The type is registered as its own priority, and the manager loads through it as the
			// file cache provider.
			CachedType type = new CachedType();
			TypeMembersManager manager = new TypeMembersManager(type);
			manager.Add(type, type);
			// Uses goes from 0 to 1, so the next policy, which releases only at 0, keeps the
			// members.
			manager.UpdatePriority(type);
			manager.ReleaseUnusedMembers((t, priority, now) => ((CachedType)priority).Uses == 0);
			Assert.NotNull(type.Members);
			manager.LoadMembers(type);
			Assert.Equal(1, manager.TypeWithMembersCount);
			// A policy that always agrees releases the members; the asserts show Members is null,
			// Uses reset to 0 and the loaded count back to 0.
			manager.ReleaseUnusedMembers((t, priority, now) => true);
			Assert.True(type.Members == null && type.Uses == 0 && manager.TypeWithMembersCount == 0);
			// Loading after a release goes through the provider again and gives its one method;
			// the type stays registered once.
			Assert.Single(manager.LoadMembers(type));
			Assert.Equal(1, manager.TypeWithMembersCount);
			Assert.Equal(1, manager.RegisteredTypeCount);
		}

		[Fact]
		public void PropertiesWrapperReturnsNullForAMissingName() {
			PropertiesWrapper wrapper = new PropertiesWrapper(new DteProperties("FullPath", "OutputPath"));
			Assert.Equal("OutputPath", wrapper.Item("OutputPath").Name);
			Assert.Null(wrapper.Item("Missing"));
			Assert.Equal(2, wrapper.Count);
		}
	}
}
