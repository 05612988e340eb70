/*
 * Maps each DataType member to three things: its element size in bytes, a display name from the
 * string table and a value reader from an IReaderFactory. It also offers three quick classifiers
 * on the type. Each switch covers the same eleven members, and any other value yields 0, an empty
 * string or null. IsWide and IsByteSized test the enum's underlying number rather than the member,
 * so they depend on member numbering.
 */
using System;

internal static class DataTypeExtensions
{
    internal static byte GetByteSize(this DataType type)
    {
        switch (type)
        {
            case DataType.Int8:
            case DataType.Uint8:
            case DataType.Uint8C:
                return 1;
            case DataType.Int16:
            case DataType.Uint16:
                return 2;
            case DataType.Int32:
            case DataType.Uint32:
                return 4;
            case DataType.BigInt64:
            case DataType.BigUint64:
                return 8;
            // Floating types share sizes with the integers: Float32 is 4 bytes like Int32, and
            // Float64 is 8 like BigInt64.
            case DataType.Float32:
                return 4;
            case DataType.Float64:
                return 8;
        }

        // Values not listed above give 0.
        return 0;
    }

    internal static string GetTypeName(this DataType type)
    {
        switch (type)
        {
            case DataType.Int8:
                return StringTable.bjbg(391264366);
            case DataType.Uint8:
                return StringTable.bjbg(391265833);
            case DataType.Uint8C:
                return StringTable.bjbg(391265854);
            case DataType.Int16:
                return StringTable.bjbg(391264328);
            case DataType.Uint16:
                return StringTable.bjbg(391266293);
            case DataType.Int32:
                return StringTable.bjbg(391264345);
            case DataType.Uint32:
                return StringTable.bjbg(391265819);
            case DataType.BigInt64:
                return StringTable.bjbg(390341929);
            case DataType.BigUint64:
                return StringTable.bjbg(390341949);
            case DataType.Float32:
                return StringTable.bjbg(391265022);
            case DataType.Float64:
                return StringTable.bjbg(391264525);
        }

        return string.Empty;
    }

    internal static IPathResolver CreateValueReader(this DataType type, IReaderFactory factory)
    {
        switch (type)
        {
            case DataType.Int8:
                return factory.anva();
            case DataType.Uint8:
                return factory.anvb();
            case DataType.Uint8C:
                return factory.anvc();
            case DataType.Int16:
                return factory.anvd();
            case DataType.Uint16:
                return factory.anve();
            case DataType.Int32:
                return factory.anvf();
            case DataType.Uint32:
                return factory.anvg();
            case DataType.BigInt64:
                return factory.anvh();
            case DataType.BigUint64:
                return factory.anvi();
            case DataType.Float32:
                return factory.anvj();
            case DataType.Float64:
                return factory.anvk();
        }

        return null;
    }

    internal static bool IsWide(this DataType type)
    {
        // Compares the underlying value, so any member numbered 6 or above counts as wide
        // regardless of its byte size.
        return (byte)type > 5;
    }

    internal static bool IsByteSized(this DataType type)
    {
        // True only for underlying values 0 to 2; it is not derived from GetByteSize.
        return (byte)type <= 2;
    }

    internal static bool IsBigIntegerType(this DataType type)
    {
        // Matches only the two 64-bit integer members; Float64, also 8 bytes, is excluded.
        return type == DataType.BigUint64 || type == DataType.BigInt64;
    }
}
