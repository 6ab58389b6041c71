/*
 * Builds a lighter copy of a parsed element tree. Convert reads each element's ElementType and
 * hands it to a builder that creates the matching Common object with the same name and element
 * type. Every builder first copies children through ConvertChildren, which calls Convert again, so
 * the whole subtree is rebuilt depth first with parent links set. Builders then add what their
 * kind carries: visibility, parameters, a type reference, or type parameters with their
 * constraints. Kinds not listed in the switch fall back to a plain CommonElement holding only
 * name, element type and children.
 */
using System;
using DevExpress.CodeRush.StructuralParser;

namespace DevExpress.CodeRush.StructuralParser {
    public class LighterElementConverter {
        /// <summary>
        /// Returns null for null input; otherwise every branch constructs a new object, so the
        /// result is never baseElement itself.
        /// </summary>
        public IElement Convert(IElement baseElement) {
            if (baseElement == null)
                return null;
            switch(baseElement.ElementType) {
                // EnumElement becomes a visibility element that keeps name, children and
                // visibility but no type reference.
                case LanguageElementType.EnumElement:
                    return this.ConvertToVisibilityElement(baseElement);
                case LanguageElementType.AnonymousMethodExpression:
                case LanguageElementType.LambdaExpression:
                    return this.ConvertToAnonymousMethod(baseElement);
                case LanguageElementType.Method:
                case LanguageElementType.Delegate:
                case LanguageElementType.Constructor:
                    return ConvertToMethod(baseElement);
                case LanguageElementType.Property:
                case LanguageElementType.Indexer:
                    return ConvertToProperty(baseElement);
                case LanguageElementType.Variable:
                case LanguageElementType.InitializedVariable:
                case LanguageElementType.Const:
                    return ConvertToField(baseElement);
                case LanguageElementType.Parameter:
                case LanguageElementType.LambdaImplicitlyTypedParam:
                case LanguageElementType.ExtensionMethodParam:
                    // The as-cast yields null when the element does not implement
                    // IParameterElement, and ConvertToParameter then fails on its first member
                    // access.
                    return this.ConvertToParameter(baseElement as IParameterElement);
                case LanguageElementType.QueryIdent:
                case LanguageElementType.ImplicitVariable:
                case LanguageElementType.VariableDeclarationStatement:
                case LanguageElementType.RangeVariable:
                    return this.ConvertToLocalDeclaration(baseElement);
                // If the element does not implement ITypeReferenceExpression, the as-cast gives
                // null and ConvertToTypeReference returns null, so Convert returns null here.
                case LanguageElementType.TypeReferenceExpression:
                case LanguageElementType.QualifiedTypeReferenceExpression:
                case LanguageElementType.GenericTypeReferenceExpression:
                    return this.ConvertToTypeReference(baseElement as ITypeReferenceExpression);
                case LanguageElementType.TypeParameter:
                case LanguageElementType.TemplateParameter:
                case LanguageElementType.TemplateTypeParameter:
                case LanguageElementType.TemplateNonTypeParameter:
                    return this.ConvertToTypeParameter(baseElement as ITypeParameter);
                case LanguageElementType.NamedTypeParameterConstraint:
                case LanguageElementType.ClassTypeParameterConstraint:
                case LanguageElementType.StructTypeParameterConstraint:
                case LanguageElementType.NewTypeParameterConstraint:
                    return this.ConvertToConstraint(baseElement as ITypeParameterConstraint);
                case LanguageElementType.Class:
                case LanguageElementType.Struct:
                case LanguageElementType.Interface:
                case LanguageElementType.Enum:
                case LanguageElementType.Module:
                case LanguageElementType.Union:
                case LanguageElementType.ManagedClass:
                case LanguageElementType.ManagedStruct:
                case LanguageElementType.ValueClass:
                case LanguageElementType.ValueStruct:
                case LanguageElementType.InterfaceClass:
                case LanguageElementType.InterfaceStruct:
                case LanguageElementType.EnumClass:
                case LanguageElementType.EnumStruct:
                    return this.ConvertToTypeDeclaration(baseElement);
                // Any kind not listed above keeps only its name, element type and converted
                // children.
                default:
                    return this.ConvertToCommonElement(baseElement);
            }
        }

        private IElement ConvertToCommonElement(IElement baseElement) {
            CommonElement result = new CommonElement(baseElement.Name,baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);            
            return result;
        }
            
        /// <summary>
        /// Children are converted in index order and appended, so the copy keeps the source order.
        /// Each copy is both added to Children and linked back through SetParent. A null or empty
        /// collection leaves result without children.
        /// </summary>
        private void ConvertChildren(CommonElement result, IElementCollection children) {
            if (children == null || children.Count == 0)
                return;
            for (int i = 0; i < children.Count; i++) {
                // Recursing through Convert means a child of any listed kind becomes its
                // specialised copy rather than a plain CommonElement.
                CommonElement innerResult = Convert(children[i]) as CommonElement;
                result.Children.Add(innerResult);
                innerResult.SetParent(result);
            }
        }
        /// <summary>
        /// Visibility and type parameters are copied only when the source implements IMemberElement
        /// or IGenericElement; otherwise the new declaration keeps its constructor defaults for
        /// them.
        /// </summary>
        private IElement ConvertToTypeDeclaration(IElement baseElement) {
            CommonTypeDeclaration result = new CommonTypeDeclaration(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result,baseElement.Children);
            this.ConvertVisibility(result, baseElement as IMemberElement);
            this.ConvertTypeParameters(result, baseElement as IGenericElement);
            return result;
        }
        /// <summary>
        /// A source that is not an IMemberElement leaves result with whatever visibility its
        /// constructor set.
        /// </summary>
        private void ConvertVisibility(CommonVisibilityElement result, IMemberElement baseElement) {
            if(baseElement == null)
                return;
            result.Visibility = baseElement.Visibility;
        }
        /// <summary>
        /// Each source type parameter is converted together with its constraints and appended in
        /// order. For example, a class with &lt;K, V&gt; gets two CommonTypeParameter entries, K
        /// then V.
        /// </summary>
        private void ConvertTypeParameters(CommonElementWithTypeParameters result, IGenericElement baseElement) {
            if(baseElement == null || baseElement.TypeParameters == null || baseElement.TypeParameters.Count == 0)
                return;
            for(int i = 0;i < baseElement.TypeParameters.Count;i++) {
                result.TypeParameters.Add(this.ConvertToTypeParameter(baseElement.TypeParameters[i]));
            }
        }
        /// <summary>
        /// Builds a parameter copy from name, element type and children, then converts each
        /// constraint into the Constraints list in source order; a null or empty constraint list
        /// adds nothing.
        /// </summary>
        private CommonTypeParameter ConvertToTypeParameter(ITypeParameter baseParameter) {
            CommonTypeParameter result = new CommonTypeParameter(baseParameter.Name, baseParameter.ElementType);
            this.ConvertChildren(result, baseParameter.Children);
            if(baseParameter.Constraints != null && baseParameter.Constraints.Count > 0) {
                for(int i = 0;i < baseParameter.Constraints.Count;i++) {
                    result.Constraints.Add(this.ConvertToConstraint(baseParameter.Constraints[i]));
                }
            }
            return result;
        }
        private CommonConstraint ConvertToConstraint(ITypeParameterConstraint baseConstraint) {
            CommonConstraint result = new CommonConstraint(baseConstraint.Name, baseConstraint.ElementType);
            this.ConvertChildren(result, baseConstraint.Children);
            return result;
        }
        /// <summary>
        /// Copies only name, element type and children. The null check lets callers pass a source
        /// whose Type is null and store null as the converted type.
        /// </summary>
        private ITypeReferenceExpression ConvertToTypeReference(ITypeReferenceExpression baseElement) {
            if(baseElement == null)
                return null;
            CommonTypeReferenceElement result = new CommonTypeReferenceElement(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            return result;
        }
        /// <summary>
        /// QueryIdent, ImplicitVariable, VariableDeclarationStatement and RangeVariable all become
        /// a CommonVariableDeclarationStatement. Its Type setter keeps the
        /// CommonTypeReferenceElement built here, or null when the source has no type.
        /// </summary>
        private IElement ConvertToLocalDeclaration(IElement baseElement) {
            CommonVariableDeclarationStatement result = new CommonVariableDeclarationStatement(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            result.Type = this.ConvertToTypeReference((baseElement as IHasType).Type);
            return result;
        }
        /// <summary>
        /// Copies name, element type, children and the parameter's type reference. This builder is
        /// reached from Convert and, for every parameter of a method, property or anonymous method,
        /// from ConvertParameters.
        /// </summary>
        private CommonParameter ConvertToParameter(IParameterElement baseElement) {
            CommonParameter result = new CommonParameter(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            result.Type = this.ConvertToTypeReference(baseElement.Type);
            return result;
        }
        /// <summary>
        /// Variable, InitializedVariable and Const all become a CommonField. Visibility is taken
        /// from IMemberElement when the source implements it, and the type from IHasType.
        /// </summary>
        private IElement ConvertToField(IElement baseElement) {
            CommonField result = new CommonField(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            this.ConvertVisibility(result, baseElement as IMemberElement);
            result.Type = this.ConvertToTypeReference((baseElement as IHasType).Type);
            return result;
        }
        private IElement ConvertToVisibilityElement(IElement baseElement) {
            CommonVisibilityElement result = new CommonVisibilityElement(baseElement.Name,baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            this.ConvertVisibility(result, baseElement as IMemberElement);
            return result;
        }
        /// <summary>
        /// Parameters are added through AddParameter in source order, so (int a, string b) yields a
        /// then b; a null or empty collection adds nothing.
        /// </summary>
        private void ConvertParameters(IParameterSetter result, IParameterElementCollection parameters) {
            if(parameters == null ||  parameters.Count == 0)
                return;
            for(int i = 0; i < parameters.Count;i++) {
                result.AddParameter(this.ConvertToParameter(parameters[i]));
            }
        }
        /// <summary>
        /// Lambdas and anonymous methods get children and parameters but no visibility, type
        /// reference or type parameters.
        /// </summary>
        private IElement ConvertToAnonymousMethod(IElement baseElement) {
            CommonAnonymousMethod result = new CommonAnonymousMethod(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            this.ConvertParameters(result, (baseElement as IWithParameters).Parameters);
            return result;
        }
        /// <summary>
        /// Method, Delegate and Constructor all become a CommonMethod built in this order:
        /// children, visibility, parameters, type, type parameters. For example, T Get&lt;T&gt;(int
        /// i) where T : class gets one parameter i with its copied int type reference, a Type
        /// copied from T, and one type parameter T holding one constraint.
        /// </summary>
        private IElement ConvertToMethod(IElement baseElement) {
            CommonMethod result = new CommonMethod(baseElement.Name, baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            this.ConvertVisibility(result, baseElement as IMemberElement);
            this.ConvertParameters(result, (baseElement as IWithParameters).Parameters);
            result.Type = this.ConvertToTypeReference((baseElement as IHasType).Type);
            this.ConvertTypeParameters(result, baseElement as IGenericElement);
            return result;
        }
        /// <summary>
        /// Properties and indexers share CommonMemberWithParameters. An indexer's parameters are
        /// copied, while a source with a null or empty parameter collection gets none, because
        /// ConvertParameters returns early.
        /// </summary>
        private IElement ConvertToProperty(IElement baseElement) {
            CommonMemberWithParameters result = new CommonMemberWithParameters(baseElement.Name,baseElement.ElementType);
            this.ConvertChildren(result, baseElement.Children);
            this.ConvertVisibility(result, baseElement as IMemberElement);
            this.ConvertParameters(result, (baseElement as IWithParameters).Parameters);
            result.Type = this.ConvertToTypeReference((baseElement as IHasType).Type);
            return result;
        }
    }
}
