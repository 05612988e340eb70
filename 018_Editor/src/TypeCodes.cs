using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

internal static class TypeCodes
{
	/// <summary>
	/// The types object.
	/// </summary>
	public static readonly Type ObjectType = typeof(Object);
	/// <summary>
	/// The types value type.
	/// </summary>
	public static readonly Type ValueType = typeof(System.ValueType);
	/// <summary>
	/// The types enum.
	/// </summary>
	public static readonly Type EnumType = typeof(System.Enum);
	/// <summary>
	/// The types nullable.
	/// </summary>
	public static readonly Type NullableType = typeof(Nullable<>);
	/// <summary>
	/// The void type.
	/// </summary>
	public static readonly Type VoidType = typeof(void);

    /// <summary>
    /// The GalnoRas.Editor executing assembly.
    /// </summary>
    public static readonly Assembly CurrentAssembly = typeof(TypeCodes).Assembly;

    static class TypeCodeTable
    {
        /// <summary>
        /// The Dictionary of Built-in types
        /// </summary>
        public static readonly Dictionary<Type, int> codeByType = new Dictionary<Type, int>()
        {
            { typeof(Object), 7 },
            { typeof(Boolean), 15 },
            { typeof(Char), 6 },
            { typeof(SByte), 17 },
            { typeof(Byte), 12 },
            { typeof(Int16), 26 },
            { typeof(UInt16), 16 },
            { typeof(Int32), 1 },
            { typeof(UInt32), 3 },
            { typeof(Int64), 13 },
            { typeof(UInt64), 14 },
            { typeof(IntPtr), 0 },
            { typeof(UIntPtr), 20 },
            { typeof(Double), 8 },
            { typeof(Single), 22 },
            { typeof(String), 10 }
        };
    }
}
