using System;

namespace Aspose.Cells.Internal.Porting
{

	/// <summary>
	/// Use { ptr = null; } in a constructor
	/// </summary>
	[AttributeUsage(AttributeTargets.Field,
		AllowMultiple = false,
		Inherited = true)]
	class CXXRawPointerMemberAttribute : Attribute
	{
		/// <summary>
		/// Field-only marker with no data. Like the other markers here, it is allowed at most once
		/// per target and is inherited by derived members.
		/// </summary>
		public CXXRawPointerMemberAttribute()
		{ }
	}

	/// <summary>
	/// Completely remove the C++ methods/properties of the interface from C# output.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field,
		AllowMultiple = false,
		Inherited = true)]
	class CXXIgnoresAttribute : Attribute
	{
		public CXXIgnoresAttribute()
		{ }
	}

	/// <summary>
	/// Completely remove the C++ methods/properties of the interface from CXX output/API.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field,
		AllowMultiple = false,
		Inherited = true)]
	class CXXApiIgnoresAttribute : Attribute
	{
		public CXXApiIgnoresAttribute()
		{ }
	}

	/// <summary>
	/// Separate this inner class into two C++ classes so that it can use the type of its 
	/// parent class freely.(Static members remain being nested class.)
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface,
		AllowMultiple = false,
		Inherited = true)]
	class CXXSeparateInnerClass : Attribute
	{
		/// <summary>
		/// Applies to classes, structs and interfaces; TriStateArrayArr is one class that carries
		/// it.
		/// </summary>
		public CXXSeparateInnerClass()
		{ }
	}

	/// <summary>
	/// Transform the interface into a class of methods with the "this" parameter.
	/// See: IScriptable.CreateInstance Method
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface,
		AllowMultiple = false,
		Inherited = true)]
	class CXXCovariantInterfaceAttribute : Attribute
	{
		public CXXCovariantInterfaceAttribute()
		{ }
	}

	/// <summary>
	/// Turn the class member into a public member in the C++ version.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.All,
		AllowMultiple = false,
		Inherited = true)]
	class CXXPublicMemberAttribute : Attribute
	{
		/// <summary>
		/// Applies to any target, unlike the other markers here.
		/// </summary>
		public CXXPublicMemberAttribute()
		{ }
	}

	/// <summary>
	/// Carries no data, so only its presence can matter; it applies to constructors only.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Constructor,
		AllowMultiple = false,
		Inherited = true)]
	class CXXAvoidDisposingInConstructorAttribute : Attribute
	{
		public CXXAvoidDisposingInConstructorAttribute()
		{ }
	}

	/// <summary>
	/// The method will return a pointer to the local field, but the function 
	/// can detach the field so that caller can delete the pointer by using the
	/// "delete" operator.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Method | AttributeTargets.Property,
		AllowMultiple = false,
		Inherited = true)]
	class CXXDetachLocalMemberReturnAttribute : Attribute
	{
		public CXXDetachLocalMemberReturnAttribute()
		{ }
	}

	/// <summary>
	/// Explicitly declare two operators "&amp;" (AND), "|" (OR) for an enum.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Enum,
		AllowMultiple = true,
		Inherited = true)]
	class CXXEnumOperatorAttribute : Attribute
	{
		/// <summary>
		/// The operator is held as text. AllowMultiple lets one enum carry an attribute for each
		/// operator.
		/// </summary>
		public readonly string Oper;
		public CXXEnumOperatorAttribute(string oper)
		{
			Oper = oper;
		}
	}

	/// <summary>
	/// Explicitly declare that this methods writes to Stream.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Method,
		AllowMultiple = false,
		Inherited = true)]
	class CXXMethodOutputStreamAttribute : Attribute
	{
		public CXXMethodOutputStreamAttribute()
		{ }
	}

	/// <summary>
	/// Explicitly declare that the element type of IEnumerable&lt;T&gt;.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Method,
		AllowMultiple = false,
		Inherited = true)]
	class CXXEnumeratorElementClassAttribute : Attribute
	{
		/// <summary>
		/// The element type is given by name as text, not as a Type.
		/// </summary>
		public readonly string ElementClass;
		public CXXEnumeratorElementClassAttribute(string elementClass)
		{
			ElementClass = elementClass;
		}
	}

	/// <summary>
	/// So that API can be constructed from an Object.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Class,
		AllowMultiple = false,
		Inherited = true)]
	class CXXApiConstructFromObjectAttribute : Attribute
	{
		public CXXApiConstructFromObjectAttribute()
		{ }
	}
}
