/*
 * Caches Type and Assembly handles in static fields: Nullable<> is the open generic definition,
 * and OwnAssembly is the assembly that contains this class.
 */
using System;
using System.Reflection;

namespace GalnoRas.Merger.Internal
{
    internal static class TypeReferences
    {
        public static readonly Type ObjectType = typeof(object);

        public static readonly Type NullableType = typeof(Nullable<>);

        public static readonly Type EnumType = typeof(Enum);

        public static readonly Type ValueTypeRef = typeof(ValueType);

        public static readonly Assembly OwnAssembly = typeof(TypeReferences).Assembly;
    }
}
