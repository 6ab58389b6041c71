/*
 * Turns metadata descriptions of types and members into full language elements. Each method builds
 * a fresh LiteMetaDataConverter, asks it for a lite element, and hands that element to
 * LanguageElementConverter. A null from the converter returns null. Because results are cast with
 * as, a converted element of another class also yields null. No state is kept between calls.
 */
using DevExpress.ZenmeRix.MetaData;

namespace DevExpress.CodeRush.StructuralParser {
	public static class MetaDataHelper {
		/// <summary>
		/// Unlike the other methods, this one returns the result as metadata type infos and does
		/// not convert it into language elements.
		/// </summary>
		public static ITypeInfo[] GetGenericArguments(ITypeInfo typeInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			return converter.GetGenericArguments(typeInfo);
		}
		public static TypeDeclaration GetTypeDeclaration(ITypeInfo typeInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			ITypeElement element = converter.BuildType(typeInfo);
			if(element == null) return null;
			return LanguageElementConverter.ConvertElement(element) as TypeDeclaration;
		}
		public static Method GetMethod(IMethodInfo methodInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			IMethodElement element = converter.NewMethod(methodInfo);
			if(element == null)
				return null;
			return LanguageElementConverter.ConvertElement(element) as Method;
		}
		public static Variable GetField(IFieldInfo fieldInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			IFieldElement element = converter.NewField(fieldInfo);
			if(element == null)
				return null;
			return LanguageElementConverter.ConvertElement(element) as Variable;
		}
		public static Property GetProperty(IPropertyInfo propertyInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			IPropertyElement element = converter.NewProperty(propertyInfo);
			if(element == null)
				return null;
			return LanguageElementConverter.ConvertElement(element) as Property;
		}
		public static Event GetEvent(IEventInfo eventInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			IEventElement element = converter.NewEvent(eventInfo);
			if(element == null)
				return null;
			return LanguageElementConverter.ConvertElement(element) as Event;
		}
		public static TypeReferenceExpression GetTypeReference(ITypeInfo typeInfo) {
			LiteMetaDataConverter converter = new LiteMetaDataConverter();
			ITypeReferenceExpression element = converter.NewTypeReference(typeInfo);
			if(element == null) return null;
			// A by-reference type is wrapped in a pointer type reference before conversion, so the
			// result describes the reference rather than the plain type.
			if(typeInfo.IsByRef)
			{
				element = new LiteMetaDataPointerTypeReferenceExpression(element as LiteMetaDataTypeReferenceExpression);
			}
			return LanguageElementConverter.BuildTypeReference(element);
		}
		public static LanguageElement GetLanguageElement(IMetaDataInfo info) {
			// Dispatch tests for method, field, property and event in that order, so an info
			// implementing several of these interfaces takes the first match; any other kind
			// returns null.
			if(info == null) return null;

			if(info is IMethodInfo)
				return GetMethod(info as IMethodInfo);
			if(info is IFieldInfo)
				return GetField(info as IFieldInfo);
			if(info is IPropertyInfo)
				return GetProperty(info as IPropertyInfo);
			if(info is IEventInfo)
				return GetEvent(info as IEventInfo);
			return null;
		}
	}
}
