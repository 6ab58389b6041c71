/*
 * Wraps one method-definition row of a metadata scope and exposes it through IMethodInfo. Each
 * costly part loads on first read and is then cached: the signature blob is parsed into a
 * MethodSig, parameters are built from it and bound to Param rows, property and event links come
 * from the row's semantics entries, and the body (locals, instructions, exception handlers) loads
 * only when the scope allows it. Flag queries decode the row's Flags through CorMethodAttr. The
 * New factory picks MethodInfo1, which reports no generics, or MethodInfo2, which reads generic
 * parameters from the row. MethodSpecInfo stands for a generic method instantiation: it forwards
 * almost every member to the method its row points at and takes its generic arguments from its own
 * spec signature.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DevExpress.ZenmeRix.MetaData;
using DevExpress.ZenmeRix.MetaData.Internal.Rows;
using DevExpress.ZenmeRix.MetaData.Interop;
using DevExpress.ZenmeRix.MetaData.Signatures;
namespace DevExpress.ZenmeRix.MetaData.Internal.Info {
	/// <summary>
	/// Generic queries are left to subclasses. Every lazy cache below is filled on its first read
	/// and is never cleared, so later changes to the row are not seen.
	/// </summary>
	internal abstract class MethodInfo : MemberInfo, IMethodInfo {
		/// <summary>
		/// Both constructors set the row's ParentInfo back to this object, so any later lookup of
		/// the row by token can reach this wrapper. MethodSpecInfo.LoadMethod relies on exactly
		/// that.
		/// </summary>
		private MetaDataMethodDefRow m_Row;
		private DevExpress.ZenmeRix.MetaData.Internal.Signatures.MethodSig m_Signature;
		private ParameterInfo[] m_Parameters;
		/// <summary>
		/// A separate flag is kept because both arrays are assigned together, and the flag is set
		/// only after both exist.
		/// </summary>
		private bool m_PropertyOrEventLoaded;
		private PropertyInfo[] m_Properties;
		private EventInfo[] m_Events;
		/// <summary>
		/// The three body lists share one load. Only _Instructions is tested to decide whether that
		/// load has happened.
		/// </summary>
		List<IMetaDataSignature> _LocalVariables;
		List<Instruction> _Instructions;
		List<ExceptionHandlerData> _Handlers;
		public abstract bool IsGeneric { get; }
		public abstract bool IsGenericDefinition { get; }
		public abstract bool HasGenericParameters { get; }
		public abstract ITypeInfo[] GenericArguments { get; }

		public MethodInfo(MetaDataScope scope, uint token, TypeInfo type)
			: base(scope, token, type) {
			// The token must resolve to a MethodDef row, or the cast fails before the object is
			// usable.
			m_Row = (MetaDataMethodDefRow)Scope.FindRowByToken(Token);
			m_Row.ParentInfo = this;
		}
		public MethodInfo(MetaDataScope scope, MetaDataTableRow row, TypeInfo type)
			: base(scope, row, type) {
			m_Row = (MetaDataMethodDefRow)row;
			m_Row.ParentInfo = this;
		}
		protected override List<uint> GetCustomAttributes() {
			return m_Row.CustomAttributes;
		}
		private void LoadParameters() {
			// Builds one ParameterInfo per signature parameter first, then attaches Param row
			// tokens to them. A Param row's Sequence is 1-based and 0 marks the return value,
			// which is skipped. Example: a row with Sequence 2 gives its token to m_Parameters[1].
			IParameterSignature[] parms = Signature.Parameters;
			int count = parms.Length;
			m_Parameters = new ParameterInfo[count];
			for(int i = 0; i < count; i++)
				m_Parameters[i] = new ParameterInfo(Scope, this, parms[i]);
			uint[] parameters = m_Row.Parameters;
			for(int i = 0; i < parameters.Length; i++) {
				MetaDataParamRow param = (MetaDataParamRow)Scope.FindRowByToken(parameters[i]);
				if((param != null) && (param.Sequence > 0))
					m_Parameters[param.Sequence - 1].SetParamToken(parameters[i]);
			}
		}
		private void LoadPropertyOrEvent() {
			// The lists are borrowed from a pool and are returned in finally even if a lookup
			// throws. In that case the flag stays false, so the next access retries the load.
			ArrayList properties = MemoryHelper.RequestArrayList();
			ArrayList events = MemoryHelper.RequestArrayList();
			try {
				foreach(uint eventOrProperty in Row.EventsOrProperties) {
					// The table kind comes from the token itself. Tokens that are neither Property
					// nor Event are ignored.
					uint tableIndex = MetaDataToken.TypeFromToken(eventOrProperty);
					if(tableIndex == MetaDataTokenType.Property) {
						properties.Add(ParentType.GetProperty(eventOrProperty));
					}
					else {
						if(tableIndex == MetaDataTokenType.Event) {
							events.Add(ParentType.GetEvent(eventOrProperty));
						}
					}
				}
				m_Properties = (PropertyInfo[])properties.ToArray(typeof(PropertyInfo));
				m_Events = (EventInfo[])events.ToArray(typeof(EventInfo));
				m_PropertyOrEventLoaded = true;
			}
			finally {
				MemoryHelper.ReleaseArrayList(events);
				MemoryHelper.ReleaseArrayList(properties);
			}
		}

		private void LoadMethodBody()
		{
			// When the scope does not load bodies, nothing is assigned. The three lists then stay
			// null and every access calls this method again.
			if (!Scope.LoadMethodBodies) return;
			LoadLocalVariables();
			LoadInstructions();
			LoadExceptionHandlers();
		}

		private void LoadExceptionHandlers()
		{
			// The list is the row's own, so the class names filled in below are stored on the row
			// as well. Writing each entry back keeps the change even if ExceptionHandlerData is a
			// value type.
			_Handlers = m_Row.ExceptionHandlers;
			if (_Handlers == null) return;
			for (int i = 0; i < _Handlers.Count; ++i)
			{
				ExceptionHandlerData handlerData = _Handlers[i];
				// The field holds either a class token or a filter offset; 0 leaves the handler
				// without a class name.
				uint classToken = handlerData.ExceptionClassTokenOrFilterOffset;
				if (classToken != 0)
				{
					// Only TypeRef and TypeDef rows supply a name. A token that resolves to any
					// other row kind leaves ClassName unset.
					MetaDataTableRow mdr = Scope.FindRowByToken(classToken);
					MetaDataTypeRefRow mdrTypeRef = mdr as MetaDataTypeRefRow;
					if (mdrTypeRef != null)
						handlerData.ClassName = mdrTypeRef.Name;
					else
					{
						MetaDataTypeDefRow mdrTypeDef = mdr as MetaDataTypeDefRow;
						if (mdrTypeDef != null)
							handlerData.ClassName = mdrTypeDef.Name;
					}
					_Handlers[i] = handlerData;
				}
			}
		}

		private void LoadInstructions()
		{
			// An empty list is assigned before the early returns. That keeps _Instructions
			// non-null for a method with no body, which marks the body as loaded.
			_Instructions = new List<Instruction>();
			if (m_Row == null)
				return;
			if (m_Row.MethodBody == null)
				return;
			if (m_Row.MethodBody.Length == 0)
				return;
			InstructionParser parser = new InstructionParser(Scope, m_Row.MethodBody, this);
			_Instructions = parser.Parse();
		}

		private void LoadLocalVariables()
		{
			if (m_Row == null)
				return;
			// The list is created only when a row exists. It stays empty if there is no local
			// signature token, the token resolves to no signature row, or the signature holds no
			// variables.
			_LocalVariables = new List<IMetaDataSignature>();
			if (m_Row.LocalVariablesToken == 0)
				return;
			MetaDataSignatureRow mdr = Scope.FindRowByToken(m_Row.LocalVariablesToken) as MetaDataSignatureRow;
			if (mdr == null)
				return;
			// An InvalidOperationException from reading the signature is swallowed and leaves the
			// list empty, because nothing is added before the read succeeds. The pooled parser is
			// released in either case.
			Signatures.SignatureParser sigParser = Signatures.SignatureParser.New(mdr.Blob);
			try
			{
				Signatures.LocalVarSig sig = sigParser.ReadLocalVarSig(this);
				if (sig == null)
					return;
				if (sig.Vars == null)
					return;
				if (sig.Vars.Length == 0)
					return;
				for (int i = 0; i < sig.Vars.Length; ++i)
					_LocalVariables.Add(sig.Vars[i]);
			}
			catch (InvalidOperationException)
			{
			}
			finally
			{
				Signatures.SignatureParser.Release(sigParser);
			}
		}

		private void LoadSignature() {
			if(m_Signature != null)
				return;
			// The parser is passed this method as context for resolving types in the blob, and is
			// then returned to the pool.
			DevExpress.ZenmeRix.MetaData.Internal.Signatures.SignatureParser sigParser = Signatures.SignatureParser.New(m_Row.Blob);		
			m_Signature = sigParser.ReadMethodSig(this);
			Signatures.SignatureParser.Release(sigParser);
		}

		protected MetaDataMethodDefRow Row { get { return m_Row; } } 
		internal ParameterInfo[] Parameters {
			get {
				if(m_Parameters == null)
					LoadParameters();
				return m_Parameters; 
			} 
		}
		internal DevExpress.ZenmeRix.MetaData.Internal.Signatures.MethodSig Signature {
			get {
				if(m_Signature == null)
					LoadSignature();
				return m_Signature;
			}
		}
		#region IMethodInfo Members
		/// <summary>
		/// Writes the row name followed by whatever text the signature renders.
		/// </summary>
		public override void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			builder.Append(m_Row.Name);
			Signature.BuildDisplayText(builder, options);
		}
		public override bool IsDynamic {
			get {
				// The row's ReturnType holds a Param row token for the return value. The result is
				// true only when that row carries DynamicAttribute, matched by its full name.
				if ((m_Row == null) || (m_Row.ReturnType == 0))
					return false;
				MetaDataParamRow mdr = Scope.FindRowByToken(m_Row.ReturnType) as MetaDataParamRow;
				if (mdr == null)
					return false;

				foreach (uint customAttributeToken in mdr.CustomAttributes)
				{
					CustomAttributeInfo customAttribute = Module.GetCustomAttribute(customAttributeToken);
					if ((customAttribute != null) && (customAttribute.Name == STR_SystemRuntimeCompilerServicesDynamicAttribute))
						return true;
				}
				return false;
			}
		}
		public override string Name {
			get { return m_Row.Name; }
		}
		public Visibility Visibility {
			get { return CorMethodAttr.GetVisibility(m_Row.Flags); }
		}
		public ITypeInfo ReturnType {
			get { return Signature.ReturnType.Type; }
		}
		IParameterInfo[] IMethodInfo.Parameters {
			get { return Parameters; }
		}
		public bool IsExtern {
			get { return CorMethodAttr.IsMdPinvokeImpl(m_Row.Flags); }
		}
		public bool IsStatic {
			get { return CorMethodAttr.IsMdStatic(m_Row.Flags); }
		}
		public bool IsFinal {
			get { return CorMethodAttr.IsMdFinal(m_Row.Flags); }
		}
		public bool IsVirtual {
			get { return CorMethodAttr.IsMdVirtual(m_Row.Flags); }
		}
		public bool IsNewSlot {
			get { return CorMethodAttr.IsMdNewSlot(m_Row.Flags); }
		}
		public bool IsHideBySig {
			get { return CorMethodAttr.IsMdHideBySig(m_Row.Flags); }
		}
		public bool IsAbstract {
			get { return CorMethodAttr.IsMdAbstract(m_Row.Flags); }
		}
		public bool IsConstructor {
			// The test needs both the flags and the name, since the name alone does not settle
			// whether the method is an instance constructor.
			get { return CorMethodAttr.IsMdInstanceInitializer(m_Row.Flags, m_Row.Name); }
		}
		public bool IsTypeInitializer {
			get { return CorMethodAttr.IsMdClassConstructor(m_Row.Flags, m_Row.Name); }
		}
		public bool IsExtensionMethod {
			// Only attributes declared on this method count, because inherited attributes are not
			// searched.
			get { return IsDefined("System.Runtime.CompilerServices.ExtensionAttribute", false); }
		}
		public ITypeInfo ExtensionType {
			get {
				// The extended type is the type of the first parameter. The result is null for a
				// non-extension method or one with no parameters.
				if((!IsExtensionMethod) || (Parameters.Length == 0))
					return null;
				return Parameters[0].Type;
			}
		}
		object IMethodInfo.Token {
			// Boxed as object; without a row the token reads as 0.
			get { return (m_Row == null) ? 0 : m_Row.Token; }
		}

		public List<IMetaDataSignature> LocalVariables { 
			get {
				// All three body lists load together and _Instructions is the only flag checked.
				// When LoadMethodBodies is false nothing is assigned, so each access retries the
				// load and the lists stay null.
				if(_Instructions == null)
					LoadMethodBody();
				return _LocalVariables; 
			} 
		}

		public List<Instruction> Instructions { 
			get {
				if(_Instructions == null)
					LoadMethodBody();
				return _Instructions; 
			} 
		}

		public List<ExceptionHandlerData> Handlers { 
			get {
				if(_Instructions == null)
					LoadMethodBody();
				return _Handlers; 
			} 
		}

		public IPropertyInfo[] Properties {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				return m_Properties;
			}
		}
		public bool IsPropertyGetter {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				foreach(PropertyInfo pi in m_Properties) {
					// A method can be linked to several properties. It counts as a getter if its
					// semantics flags for any one of them, looked up by that property's token,
					// mark a getter.
					if(CorMethodSemanticsAttr.IsMsGetter(Row.GetSemanticsFlags(pi.Token)))
						return true;
				}
				return false;
			}
		}
		public bool IsPropertySetter {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				foreach(PropertyInfo pi in m_Properties) {
					if(CorMethodSemanticsAttr.IsMsSetter(Row.GetSemanticsFlags(pi.Token)))
						return true;
				}
				return false;
			}
		}
		public IEventInfo[] Events {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				return m_Events;
			}
		}
		public bool IsEventAddOn {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				// The event checks here and below work the same way as the property checks, but
				// take each semantics flag keyed by the event token.
				foreach(EventInfo ei in m_Events) {
					if(CorMethodSemanticsAttr.IsMsAddOn(Row.GetSemanticsFlags(ei.Token)))
						return true;
				}
				return false;
			}
		}
		public bool IsEventRemoveOn {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				foreach(EventInfo ei in m_Events) {
					if(CorMethodSemanticsAttr.IsMsRemoveOn(Row.GetSemanticsFlags(ei.Token)))
						return true;
				}
				return false;
			}
		}
		public bool IsEventFire {
			get	{
				if(!m_PropertyOrEventLoaded)
					LoadPropertyOrEvent();
				foreach(EventInfo ei in m_Events) {
					if(CorMethodSemanticsAttr.IsMsFire(Row.GetSemanticsFlags(ei.Token)))
						return true;
				}
				return false;
			}
		}

		DevExpress.ZenmeRix.MetaData.Signatures.IMethodSignature IMethodInfo.Signature { 
			get { 
				return Signature; 
			} 
		}

		int IMethodInfo.CodeRVA { 
			get { 
				// The RVA is stored unsigned and is cast to int without a range check.
				return (int)m_Row.CodeRVA; 
			} 
		}
		#endregion
		#region Static Members
		/// <summary>
		/// Major version 1 yields MethodInfo1. Version 2 and any other major version yield
		/// MethodInfo2.
		/// </summary>
		public static MethodInfo New(MetaDataScope scope, uint token, TypeInfo type) {
			switch(ScopeManager.FrameworkVersion.Major) {
				case 1:
					return new MethodInfo1(scope, token, type);
				case 2:
				default:
					return new MethodInfo2(scope, token, type);
			}
		}
		#endregion
	}
	/// <summary>
	/// Used for the oldest framework version, where methods carry no generic parameters, so every
	/// generic query returns false or an empty array.
	/// </summary>
	internal class MethodInfo1 : MethodInfo {
		public MethodInfo1(MetaDataScope scope, uint token, TypeInfo type)
			: base(scope, token, type) {
		}
		public MethodInfo1(MetaDataScope scope, MetaDataTableRow row, TypeInfo type)
			: base(scope, row, type) {
		}
		/// <summary>
		/// Returns a MethodInfo2 over the same row, now placed under the given parent type.
		/// </summary>
		internal override MemberInfo Clone(TypeInfo type) {
			return new MethodInfo2(Scope, Row, type);
		}
		public override bool IsGeneric { 
			get { return false; } 
		}
		public override bool IsGenericDefinition {
			get { return false; }
		}
		public override bool HasGenericParameters {
			get { return false; }
		}
		public override ITypeInfo[] GenericArguments {
			get { return MemoryHelper.EmptyTypeArray; }
		}
	}
	internal class MethodInfo2 : MethodInfo {
		/// <summary>
		/// Built lazily from the row's generic parameter tokens, with one GenericParamInfo per
		/// token.
		/// </summary>
		private GenericParamInfo[] m_GenericArguments;
		public MethodInfo2(MetaDataScope scope, uint token, TypeInfo type)
			: base(scope, token, type) {
		}
		public MethodInfo2(MetaDataScope scope, MetaDataTableRow row, TypeInfo type)
			: base(scope, row, type) {
		}
		private void LoadGenericArguments() {
			uint[] genericArguments = Row.GenericArguments;
			int count = genericArguments.Length;
			m_GenericArguments = new GenericParamInfo[count];
			for(int i = 0; i < count; i++) {
				m_GenericArguments[i] = new GenericParamInfo(Scope, genericArguments[i], Module);
			}
		}
		internal override MemberInfo Clone(TypeInfo type) {
			return new MethodInfo2(Scope, Row, type);
		}
		public override void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			// Removes the backtick arity suffix and writes the generic parameters in angle
			// brackets, followed by the signature text. Example: "Select`2" with parameters
			// TSource and TResult becomes "Select<TSource,TResult>". Since the test is lastIndexOf
			// > 0, a backtick at position 0 is kept.
			if(IsGeneric) {
				string name = Name;
				int lastIndexOf = name.LastIndexOf('`');
				if(lastIndexOf > 0) name = name.Substring(0, lastIndexOf);
				builder.Append(name);
				builder.Append('<');
				ITypeInfo[] arguments = GenericArguments;
				int count = arguments.Length;
				if(count > 0) arguments[0].BuildDisplayText(builder, options);
				if(count > 1) {
					for(int i = 1; i < count; i++) {
						builder.Append(',');
						arguments[i].BuildDisplayText(builder, options);
					}
				}
				builder.Append('>');
				Signature.BuildDisplayText(builder, options);
			}
			else {
				base.BuildDisplayText(builder, options);
			}
		}
		public override bool IsGeneric { 
			// A definition row lists generic parameters rather than arguments, so having any
			// parameters makes the method both generic and a generic definition.
			get { return GenericArguments.Length > 0; } 
		}
		public override bool IsGenericDefinition {
			get { return IsGeneric; }
		}
		public override bool HasGenericParameters {
			get {
				// Constructors and type initializers report false even inside a generic type. Any
				// other method reports true if its declaring type or any of its own generic
				// parameters has generic parameters.
				if(IsConstructor || IsTypeInitializer)
					return false;
				if(ParentType != null) {
					if(ParentType.HasGenericParameters)
						return true;
				}
				foreach(ITypeInfo info in GenericArguments) {
					if(info.HasGenericParameters)
						return true;
				}
				return false;
			}
		}
		public override ITypeInfo[] GenericArguments {
			get {
				if(m_GenericArguments == null)
					LoadGenericArguments();
				return m_GenericArguments;
			}
		}
	}
	internal class MethodSpecInfo : ModuleItem, IMethodInfo {
		private MetaDataMethodSpecRow m_Row;
		/// <summary>
		/// The method being instantiated, resolved lazily from the spec row's Method token.
		/// </summary>
		private IMethodInfo m_Method;
		private DevExpress.ZenmeRix.MetaData.Internal.Signatures.MethodSpecSig m_Signature;
		public MethodSpecInfo(MetaDataScope scope, uint token, ModuleInfo module)
			: base(scope, token, module) {
			m_Row = (MetaDataMethodSpecRow)Scope.FindRowByToken(Token);
			m_Row.ParentInfo = this;
		}
		public MethodSpecInfo(MetaDataScope scope, MetaDataTableRow row, ModuleInfo module)
			: base(scope, row, module) {
			m_Row = (MetaDataMethodSpecRow)row;
			m_Row.ParentInfo = this;
		}
		private void LoadMethod() {
			// Resolution goes through the found row's ParentInfo. If the row is missing, or its
			// wrapper is not an IMethodInfo, m_Method stays null and each access tries again.
			MetaDataTableRow mdr = Scope.FindRowByToken(m_Row.Method);
			if(mdr == null)
				return;
			m_Method = mdr.ParentInfo as IMethodInfo;
		}
		private void LoadSignature() {
			Signatures.SignatureParser sigParser = Signatures.SignatureParser.New(m_Row.Blob);
			// The spec blob is parsed with the underlying method as context, so its type arguments
			// resolve in that method's scope.
			m_Signature = sigParser.ReadMethodSpecSig(Method as IMetaDataScopeItem);
			Signatures.SignatureParser.Release(sigParser);
		}
		private IMethodInfo Method {
			get {
				if(m_Method == null)
					LoadMethod();
				return m_Method;
			}
		}
		private Signatures.MethodSpecSig Signature {
			get {
				if(m_Signature == null)
					LoadSignature();
				return m_Signature;
			}
		}

		#region Import implementations
		public ICustomAttributeInfo[] GetCustomAttributes(bool inherited) {
			return Method.GetCustomAttributes(inherited);
		}
		public bool IsDefined(string attribute, bool inherited) {
			return Method.IsDefined(attribute, inherited);
		}
		#endregion
		#region IMemberInfo Members
		public override void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
		}
		public override string Name {
			get { return Method.Name; }
		}
		#endregion
		#region IMethodInfo Members
		public Visibility Visibility {
			// When the underlying method cannot be resolved, these guarded members return
			// defaults: NotReferenceable, null, or false.
			get { return (Method == null) ? Visibility.NotReferenceable : Method.Visibility; }
		}
		public ITypeInfo ReturnType {
			get { return (Method == null) ? null : Method.ReturnType; }
		}
		public IParameterInfo[] Parameters {
			get { return (Method == null) ? null : Method.Parameters; }
		}
		public bool IsStatic {
			get { return (Method == null) ? false : Method.IsStatic; }
		}
		public bool IsExtern {
			get { return (Method == null) ? false : Method.IsExtern; }
		}
		public bool IsFinal {
			get { return (Method == null) ? false : Method.IsFinal; }
		}
		public bool IsVirtual {
			get { return (Method == null) ? false : Method.IsVirtual; }
		}
		public bool IsNewSlot {
			get { return (Method == null) ? false : Method.IsNewSlot; }
		}
		public bool IsHideBySig {
			get { return (Method == null) ? false : Method.IsHideBySig; }
		}
		public bool IsAbstract {
			get { return (Method == null) ? false : Method.IsAbstract; }
		}
		public bool IsConstructor {
			get { return (Method == null) ? false : Method.IsConstructor; }
		}
		public bool IsTypeInitializer {
			get { return Method.IsTypeInitializer; }
		}
		public bool IsExtensionMethod {
			get { return Method.IsExtensionMethod; }
		}
		public ITypeInfo ExtensionType {
			get { return Method.ExtensionType; }
		}
		public IPropertyInfo[] Properties {
			get	{ return Method.Properties; }
		}
		public bool IsPropertyGetter {
			get { return Method.IsPropertyGetter; }
		}
		public bool IsPropertySetter {
			get { return Method.IsPropertySetter; }
		}
		public IEventInfo[] Events {
			get	{ return Method.Events; }
		}
		public bool IsEventAddOn {
			get { return Method.IsEventAddOn; }
		}
		public bool IsEventRemoveOn {
			get { return Method.IsEventRemoveOn; }
		}
		public bool IsEventFire {
			get { return Method.IsEventFire; }
		}
		DevExpress.ZenmeRix.MetaData.Signatures.IMethodSignature IMethodInfo.Signature {
			get { return Method.Signature; }
		}
		public int CodeRVA { 
			get { return Method.CodeRVA; } 
		}
		public List<IMetaDataSignature> LocalVariables { 
			get { return Method.LocalVariables; } 
		}
		public List<Instruction> Instructions { 
			get { return Method.Instructions; } 
		}
		public List<ExceptionHandlerData> Handlers { 
			get { return Method.Handlers; } 
		}
		#endregion
		#region IGenericsSupporter Members
		/// <summary>
		/// An instantiation is always treated as generic, whatever its argument count, but never as a
		/// generic definition.
		/// </summary>
		public bool IsGeneric {
			get { return true; }
		}
		public bool IsGenericDefinition {
			get { return false; }
		}
		public bool HasGenericParameters {
			// An instantiation is always reported as having generic parameters, whatever its
			// actual arguments are.
			get { return true; }
		}
		public ITypeInfo[] GenericArguments {
			// The arguments come from this spec's own signature, not from the underlying method's
			// generic parameters.
			get { return Signature.GenericArguments; }
		}
		#endregion
		object IMethodInfo.Token { 
			// This is the spec row's own token, not the token of the method it instantiates.
			get { return m_Row.Token; } 
		}
		public ITypeInfo ParentType {
			get { return Method.ParentType; }
		}

		public bool IsDynamic {
			get { return Method.IsDynamic; }
		}
	}
}
