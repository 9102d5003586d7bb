// Stand-in of the host IDE's ICSharpCode.SharpDevelop.Dom: the members the add-in reads, and one
// implementation of them built by reflection from System.Type, which the class browser lists.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ICSharpCode.SharpDevelop.Dom
{
	public interface IReturnType
	{
		/// <summary>The type's name, without array brackets or by-ref mark.</summary>
		string DotNetName { get; }
		bool IsArrayReturnType { get; }
	}
	
	public interface IParameter
	{
		IReturnType ReturnType { get; }
		bool IsRef { get; }
		bool IsOptional { get; }
	}
	
	public interface IClass
	{
		string FullyQualifiedName { get; }
		string DotNetName { get; }
	}
	
	public interface IMember
	{
		/// <summary>The qualifier before Name: the declaring type's full name.</summary>
		string Namespace { get; }
		string Name { get; }
		string FullyQualifiedName { get; }
		string DotNetName { get; }
	}
	
	public interface IMethod : IMember
	{
		IList<string> TypeParameters { get; }
		IList<IParameter> Parameters { get; }
	}
	
	public interface IProperty : IMember
	{
		IList<IParameter> Parameters { get; }
	}
	
	public interface IField : IMember
	{
	}
	
	public interface IEvent : IMember
	{
	}
	
	public class ReflectionReturnType : IReturnType
	{
		readonly Type type;
		
		public ReflectionReturnType(Type type)
		{
			this.type = type.IsByRef ? type.GetElementType() : type;
		}
		
		public bool IsArrayReturnType {
			get { return type.IsArray; }
		}
		
		public string DotNetName {
			get { return GetName(type.IsArray ? type.GetElementType() : type); }
		}
		
		internal static string GetName(Type t)
		{
			if (t.IsGenericType) {
				t = t.GetGenericTypeDefinition();
			}
			return t.FullName ?? t.Name;
		}
	}
	
	public class ReflectionParameter : IParameter
	{
		readonly ParameterInfo parameter;
		
		public ReflectionParameter(ParameterInfo parameter)
		{
			this.parameter = parameter;
		}
		
		public IReturnType ReturnType {
			get { return new ReflectionReturnType(parameter.ParameterType); }
		}
		
		public bool IsRef {
			get { return parameter.ParameterType.IsByRef; }
		}
		
		public bool IsOptional {
			get { return parameter.IsOptional; }
		}
		
		internal static IList<IParameter> Create(ParameterInfo[] parameters)
		{
			return Array.ConvertAll(parameters, p => (IParameter) new ReflectionParameter(p));
		}
	}
	
	public class ReflectionClass : IClass
	{
		readonly Type type;
		
		public ReflectionClass(Type type)
		{
			this.type = type;
		}
		
		public string DotNetName {
			get { return ReflectionReturnType.GetName(type); }
		}
		
		public string FullyQualifiedName {
			get { return DotNetName.Replace('+', '.'); }
		}
	}
	
	public abstract class ReflectionMember : IMember
	{
		readonly MemberInfo member;
		
		protected ReflectionMember(MemberInfo member)
		{
			this.member = member;
		}
		
		public string Namespace {
			get { return ReflectionReturnType.GetName(member.DeclaringType); }
		}
		
		public string Name {
			get { return member.Name; }
		}
		
		public string DotNetName {
			get { return Namespace + "." + Name; }
		}
		
		public string FullyQualifiedName {
			get { return DotNetName.Replace('+', '.'); }
		}
		
		/// <summary>
		/// Wraps a method, property, field or event; null for any other member.
		/// </summary>
		public static IMember Create(MemberInfo member)
		{
			// A constructor is a ConstructorInfo, not a MethodInfo, so it yields null here,
			// whereas the host models constructors as methods.
			if (member is MethodInfo) {
				return new ReflectionMethod((MethodInfo) member);
			} else if (member is PropertyInfo) {
				return new ReflectionProperty((PropertyInfo) member);
			} else if (member is FieldInfo) {
				return new ReflectionField((FieldInfo) member);
			} else if (member is EventInfo) {
				return new ReflectionEvent((EventInfo) member);
			}
			return null;
		}
	}
	
	public class ReflectionMethod : ReflectionMember, IMethod
	{
		readonly MethodInfo method;
		
		public ReflectionMethod(MethodInfo method) : base(method)
		{
			this.method = method;
		}
		
		public IList<string> TypeParameters {
			get { return Array.ConvertAll(method.GetGenericArguments(), t => t.Name); }
		}
		
		public IList<IParameter> Parameters {
			get { return ReflectionParameter.Create(method.GetParameters()); }
		}
	}
	
	public class ReflectionProperty : ReflectionMember, IProperty
	{
		readonly PropertyInfo property;
		
		public ReflectionProperty(PropertyInfo property) : base(property)
		{
			this.property = property;
		}
		
		public IList<IParameter> Parameters {
			get { return ReflectionParameter.Create(property.GetIndexParameters()); }
		}
	}
	
	public class ReflectionField : ReflectionMember, IField
	{
		public ReflectionField(FieldInfo field) : base(field)
		{
		}
	}
	
	public class ReflectionEvent : ReflectionMember, IEvent
	{
		public ReflectionEvent(EventInfo @event) : base(@event)
		{
		}
	}
}
