/*
 * Tests of converting elements between their forms. Hand-made implementations of the element
 * interfaces (the T classes) mixed with lite elements go through LanguageElementConverter into the
 * full tree, and through LighterElementConverter into Common elements. Lite elements are also
 * written to a binary stream, read back and cloned, and AssertEqualTree compares each copy with
 * its source node by node. Further tests check that clones of full elements get their own children
 * and lists, and that the C# error table answers texts by number.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.CodeRush.StructuralParser;
using DevExpress.CodeRush.StructuralParser.CSharp;
using Xunit;

namespace CodeModel.Tests {
	// Elements as a caller hands them in through the interfaces, where the project has no class of that kind.
	class TNode : IElement {
		/// <summary>
		/// Every member is a settable property so a test can describe an element with an object
		/// initializer.
		/// </summary>
		public string Name { get; set; }
		public LanguageElementType ElementType { get; set; }
		public TextRange FirstRange { get; set; }
		public SourceRange FirstNameRange { get; set; }
		public bool IsFakeNode { get; set; }
		public IElementCollection Children { get; } = new IElementCollection();
		public IElementCollection CodeChildren { get; } = new IElementCollection();
		/// <summary>
		/// AllChildren is the Children list; CodeChildren is kept apart and is where BuildInput
		/// puts a method's body.
		/// </summary>
		public IEnumerable<IElement> AllChildren => Children;
		public IElement GetParent(LanguageElementType elementType) => null;
	}
	class TNamespace : TNode, INamespaceElement {
		/// <summary>
		/// Nested namespaces are never reported; only Types, if set, are.
		/// </summary>
		public INamespaceElementCollection Namespaces => null;
		public ITypeElementCollection Types { get; set; }
		/// <summary>
		/// The full name equals the short name, since these namespaces are never nested.
		/// </summary>
		public string FullName => Name;
	}
	class TMember : TNode, IMemberElement, IWithParameters {
		public MemberVisibility Visibility { get; set; }
		public bool IsDefaultVisibility { get; set; }
		public bool IsAbstract { get; set; }
		public bool IsNew { get; set; }
		public bool IsOverride { get; set; }
		public bool IsSealed { get; set; }
		public bool IsStatic { get; set; }
		public bool IsVirtual { get; set; }
		public bool IsExtern { get; set; }
		public bool IsReadOnly { get; set; }
		public ITypeElement ParentType { get; set; }
		public ITypeReferenceExpression Type { get; set; }
		/// <summary>
		/// Get-only, so tests add parameters to the list; the explicit implementation hands the
		/// same list to IWithParameters.
		/// </summary>
		public TParameters Parameters { get; } = new TParameters();
		IParameterElementCollection IWithParameters.Parameters => Parameters;
	}
	class TMethod : TMember, IMethodElement {
		public bool IsConstructor { get; set; }
		public bool IsDestructor { get; set; }
		public bool IsAsynchronous { get; set; }
		public MethodTypeEnum MethodType { get; set; }
		public bool InReferencedAssembly { get; set; }
		public ITypeParameterCollection TypeParameters { get; set; }
		public IAttributeElementCollection Attributes { get; set; }
	}
	class TAttribute : TNode, IAttributeElement {
		public IElement Qualifier => null;
		/// <summary>
		/// No arguments, so a converted attribute is written without parentheses.
		/// </summary>
		public IExpressionCollection Arguments => null;
	}
	class TProperty : TMember, IPropertyElement {
		public IMethodElement GetMethod { get; set; }
		public IMethodElement SetMethod { get; set; }
		public bool IsIndexed { get; set; }
	}
	class TParameter : TNode, IParameterElement {
		public ArgumentDirection Direction { get; set; }
		public bool IsOptional { get; set; }
		public IExpression DefaultValue { get; set; }
		public ITypeReferenceExpression Type { get; set; }
	}
	class TParameters : List<IParameterElement>, IParameterElementCollection { }
	/// <summary>
	/// Makes the protected GetSyntaxErrorText callable from a test.
	/// </summary>
	class TErrors : CSharpErrors {
		public string Text(int n) => GetSyntaxErrorText(n);
	}

	public class ConverterTests {
		/// <summary>
		/// Builds a type parameter with exactly one constraint.
		/// </summary>
		static LiteTypeParameterElement TypeParameter(string name, LiteTypeParameterConstraintElement constraint) {
			LiteTypeParameterElement result = new LiteTypeParameterElement(name);
			result.AddConstraint(constraint);
			return result;
		}
		// namespace N { public class C<T> where T : new() { public async Task M<U>(int a, string b) where U : IDisposable { await MyClass; }
		//   public int P { get; private set; }  ~C() { } } }
		static TNamespace BuildInput() {
			// A lite class holds T members, so the converter must take both kinds in one tree.
			LiteClassElement cls = new LiteClassElement("C") { Visibility = MemberVisibility.Public };
			cls.AddTypeParameter(TypeParameter("T", new LiteNewTypeParameterConstraintElement()));
			TMethod method = new TMethod { Name = "M", ElementType = LanguageElementType.Method, Visibility = MemberVisibility.Public,
				IsAsynchronous = true, Type = new LiteTypeReferenceExpression("Task"),
				TypeParameters = new LiteTypeParameterCollection { TypeParameter("U", new LiteNamedTypeParameterConstraintElement(new LiteTypeReferenceExpression("IDisposable"))) } };
			method.Parameters.Add(new TParameter { Name = "a", ElementType = LanguageElementType.Parameter, Type = new LiteTypeReferenceExpression("int") });
			method.Parameters.Add(new TParameter { Name = "b", ElementType = LanguageElementType.Parameter, Type = new LiteTypeReferenceExpression("string") });
			// The await expression is put in CodeChildren; after conversion it is the method's
			// only node.
			method.CodeChildren.Add(new LiteAwaitExpression(new LiteMyClassExpression()));
			cls.AddMember(method);
			// The accessors carry only a visibility: the getter public, the setter private.
			cls.AddMember(new TProperty { Name = "P", ElementType = LanguageElementType.Property, Visibility = MemberVisibility.Public,
				Type = new LiteTypeReferenceExpression("int"),
				GetMethod = new TMethod { Visibility = MemberVisibility.Public }, SetMethod = new TMethod { Visibility = MemberVisibility.Private } });
			// A destructor is marked only by IsDestructor; its MethodType is left at its default.
			cls.AddMember(new TMethod { Name = "~C", ElementType = LanguageElementType.Method, IsDestructor = true });
			TNamespace ns = new TNamespace { Name = "N", ElementType = LanguageElementType.Namespace };
			ns.Children.Add(cls);
			return ns;
		}

		[Fact]
		public void NamespaceWithClassConvertsToFatTree() {
			TNamespace ns = BuildInput();
			// A single namespace converts to a Namespace, and converting the namespace's children
			// gives one Class.
			Assert.Equal("N", Assert.IsType<Namespace>(LanguageElementConverter.ConvertElement(ns)).Name);
			Class cls = Assert.IsType<Class>(Assert.Single(LanguageElementConverter.ConvertElements(ns.Children)));
			Assert.Equal(new object[] { "C", MemberVisibility.Public }, new object[] { cls.Name, cls.Visibility });

			// Nodes follow AddMember order, so M, P and ~C are at 0, 1 and 2.
			Method method = Assert.IsType<Method>(cls.Nodes[0]);
			Assert.Equal(new object[] { "M", MethodTypeEnum.Method, "Task", true }, new object[] { method.Name, method.MethodType, method.MemberTypeReference.Name, method.IsAsynchronous });
			Assert.Equal(new[] { "a:int", "b:string" }, method.Parameters.Cast<Param>().Select(p => p.Name + ":" + p.MemberTypeReference.Name));
			// The method's TypeParameters become its generic modifier, with the named constraint
			// kept.
			TypeParameter typeParameter = Assert.Single(method.GenericModifier.TypeParameters);
			Assert.Equal("U", typeParameter.Name);
			Assert.Equal("IDisposable", Assert.IsType<NamedTypeParameterConstraint>(Assert.Single(typeParameter.Constraints)).TypeReference.Name);
			AwaitExpression awaitExpression = Assert.IsType<AwaitExpression>(Assert.Single(method.Nodes));
			Assert.IsType<MyClassExpression>(awaitExpression.Expression);

			Property property = Assert.IsType<Property>(cls.Nodes[1]);
			Assert.Equal(new object[] { "P", MemberVisibility.Public, "int" }, new object[] { property.Name, property.Visibility, property.MemberTypeReference.Name });
			Assert.Equal(MemberVisibility.Public, Assert.IsType<Get>(property.Nodes[0]).Visibility);
			Assert.Equal(MemberVisibility.Private, Assert.IsType<Set>(property.Nodes[1]).Visibility);
			// IsDestructor alone is enough to give MethodType.Destructor.
			Assert.Equal(MethodTypeEnum.Destructor, Assert.IsType<Method>(cls.Nodes[2]).MethodType);
		}

		[Fact]
		public void LighterConverterKeepsNamesKindsAndVisibility() {
			IElement cls = BuildInput().Children[0];
			// The lighter form of a class is a CommonTypeDeclaration keeping name, kind and
			// visibility.
			CommonTypeDeclaration result = Assert.IsType<CommonTypeDeclaration>(new LighterElementConverter().Convert(cls));
			Assert.Equal(new object[] { "C", LanguageElementType.Class, MemberVisibility.Public }, new object[] { result.Name, result.ElementType, result.Visibility });
			CommonTypeParameter typeParameter = Assert.Single(result.TypeParameters);
			Assert.Equal(new object[] { "T", LanguageElementType.NewTypeParameterConstraint }, new object[] { typeParameter.Name, Assert.Single(typeParameter.Constraints).ElementType });
			// Type parameters come first among the children, so the members shift by one: M is at
			// 1 and P at 2.
			Assert.Equal(new[] { "T", "M", "P", "~C" }, result.Children.Select(c => c.Name));
			CommonMethod method = Assert.IsType<CommonMethod>(result.Children[1]);
			Assert.Equal(new object[] { MemberVisibility.Public, "Task", "a", "U" }, new object[] { method.Visibility, method.Type.Name, method.Parameters[0].Name, method.TypeParameters[0].Name });
			// A property becomes a CommonMemberWithParameters, not a dedicated property class.
			CommonMemberWithParameters property = Assert.IsType<CommonMemberWithParameters>(result.Children[2]);
			Assert.Equal(new object[] { LanguageElementType.Property, MemberVisibility.Public }, new object[] { property.ElementType, property.Visibility });
		}

		/// <summary>
		/// Walks both trees together. At every level the nodes must be different objects with the
		/// same runtime type, name and both ranges, and children are compared pairwise in order.
		/// Other properties such as visibility are not compared here.
		/// </summary>
		static void AssertEqualTree(IElement expected, IElement actual) {
			Assert.NotSame(expected, actual);
			Assert.Equal(new object[] { expected.GetType(), expected.Name, expected.FirstRange, expected.FirstNameRange },
				new object[] { actual.GetType(), actual.Name, actual.FirstRange, actual.FirstNameRange });
			List<IElement> expectedChildren = expected.AllChildren.ToList(), actualChildren = actual.AllChildren.ToList();
			Assert.Equal(expectedChildren.Count, actualChildren.Count);
			for (int i = 0; i < expectedChildren.Count; i++)
				AssertEqualTree(expectedChildren[i], actualChildren[i]);
		}

		[Fact]
		public void LiteElementSerializesAndClonesToEqualElement() {
			LiteClassElement cls = new LiteClassElement("C") { Visibility = MemberVisibility.Internal };
			// The first range spans the whole class, the second only its name.
			cls.SetRange(new SourceRange(1, 1, 3, 2), new SourceRange(1, 7, 1, 8));
			LiteTypeReferenceExpression constraintType = new LiteTypeReferenceExpression("IList");
			constraintType.AddTypeArgument(new LiteTypeReferenceExpression("int"));
			cls.AddTypeParameter(TypeParameter("T", new LiteNamedTypeParameterConstraintElement(constraintType)));
			// These two are not added to the class; each is cloned on its own below.
			LiteMyClassExpression myClass = new LiteMyClassExpression();
			myClass.SetRange(new SourceRange(2, 11, 2, 18), SourceRange.Empty);
			LiteThisReferenceExpression self = new LiteThisReferenceExpression("this");
			self.SetRange(new SourceRange(2, 5, 2, 9), SourceRange.Empty);

			MemoryStream stream = new MemoryStream();
			LiteElement.Write(new BinaryWriter(stream), cls);
			// Rewinds the stream so the read starts where the write began.
			stream.Position = 0;
			LiteClassElement read = Assert.IsType<LiteClassElement>(LiteElement.Read(new BinaryReader(stream), null));
			AssertEqualTree(cls, read);
			Assert.Equal(MemberVisibility.Internal, read.Visibility);
			// Cloning must give a deep copy, since AssertEqualTree rejects any shared node.
			AssertEqualTree(cls, cls.Clone(new ElementCloneOptions()));
			AssertEqualTree(myClass, myClass.Clone(new ElementCloneOptions()));
			AssertEqualTree(self, self.Clone(new ElementCloneOptions()));
		}

		[Fact]
		public void ElseAndFinallyClonesKeepKindAndChildren() {
			// Each statement gets a Return child; the clone must keep its kind and copy that
			// child, with the clone as the copy's parent.
			foreach (ParentingStatement statement in new ParentingStatement[] { new Else(), new Finally() }) {
				statement.AddNode(new Return(null));
				LanguageElement clone = (LanguageElement)statement.Clone(new ElementCloneOptions());
				Assert.Equal(statement.GetType(), clone.GetType());
				Assert.Equal(statement.ElementType, clone.ElementType);
				Return child = Assert.IsType<Return>(Assert.Single(clone.Nodes));
				Assert.NotSame(statement.Nodes[0], child);
				Assert.Same(clone, child.Parent);
			}
		}

		[Fact]
		public void ClassWithFieldConvertsLighter() {
			Class cls = new Class("C");
			cls.AddNode(new Variable("count") { Visibility = MemberVisibility.Private, MemberTypeReference = new TypeReferenceExpression("int") });
			// A field (Variable) converts to a CommonField with its name, visibility and type
			// name.
			CommonField field = Assert.IsType<CommonField>(Assert.Single(new LighterElementConverter().Convert(cls).Children));
			Assert.Equal(new object[] { "count", MemberVisibility.Private, "int" }, new object[] { field.Name, field.Visibility, field.Type.Name });
		}

		[Fact]
		public void LiteNamespaceReadsBackWithItsNameAndTypes() {
			LiteAliasNamespaceElement ns = new LiteAliasNamespaceElement("N");
			ns.AddNamespace(new TNamespace { Name = "N", Types = new LiteTypeElementCollection { new LiteClassElement("A"), new LiteClassElement("B") } });
			MemoryStream stream = new MemoryStream();
			LiteElement.Write(new BinaryWriter(stream), ns);
			stream.Position = 0;
			INamespaceElement read = Assert.IsType<LiteAliasNamespaceElement>(LiteElement.Read(new BinaryReader(stream), null));
			Assert.Equal("N", read.Name);
			Assert.Equal(new[] { "A", "B" }, read.Types.Select(t => t.Name));
		}

		[Fact]
		public void AddingToAClonesListsLeavesTheSourcesAlone() {
			JoinExpression join = new JoinExpression();
			join.SetInExpression(new InExpression(null, new ElementReferenceExpression("orders")));
			join.AddJoinExpressions(new ExpressionCollection { new ElementReferenceExpression("a") });
			// After cloning, adding to the clone's JoinExpressions and EqualsExpressions must
			// leave the source's counts at 1 and 0, and the existing elements are copies.
			JoinExpression clone = (JoinExpression)join.Clone();
			clone.JoinExpressions.Add(new ElementReferenceExpression("b"));
			clone.EqualsExpressions.Add(new ElementReferenceExpression("c"));
			Assert.True(join.JoinExpressions.Count == 1 && join.EqualsExpressions.Count == 0);
			Assert.NotSame(join.JoinExpressions[0], clone.JoinExpressions[0]);
			Assert.NotSame(join.InExpression, clone.InExpression);

			Method method = new Method("void", "M");
			// Adding U to the cloned method's type parameters leaves the source with only T.
			method.SetGenericModifier(new GenericModifier(new TypeParameterCollection { new TypeParameter("T") }));
			((Method)method.Clone()).GenericModifier.TypeParameters.Add(new TypeParameter("U"));
			Assert.Single(method.GenericModifier.TypeParameters);
		}

		[Fact]
		public void CSharpErrorTexts() {
			// A known number gives its text; an unknown one such as 300 falls back to "error" and
			// the number.
			Assert.Equal("IDENT expected", new TErrors().Text(1));
			Assert.Equal("error 300", new TErrors().Text(300));
		}
	}
}
