/*
 * Maps each typed-array element kind to its byte size, a decoded type name and a matching service
 * from a ServiceFactory4. It also classifies kinds by their underlying byte value. Each lookup has
 * a fallback for unlisted values: size 0, empty name, or null service.
 */
using System;

internal static class TypedArrayExtensions
{
	/// <summary>
	/// Float32 and Float64 share sizes 4 and 8 with the 32-bit and 64-bit integer kinds.
	/// </summary>
	internal static byte GetByteSize(this TypedArrayKind elementType)
	{
		switch (elementType)
		{
		case TypedArrayKind.Int8:
		case TypedArrayKind.Uint8:
		case TypedArrayKind.Uint8C:
			return 1;
		case TypedArrayKind.Int16:
		case TypedArrayKind.Uint16:
			return 2;
		case TypedArrayKind.Int32:
		case TypedArrayKind.Uint32:
			return 4;
		case TypedArrayKind.BigInt64:
		case TypedArrayKind.BigUint64:
			return 8;
		case TypedArrayKind.Float32:
			return 4;
		case TypedArrayKind.Float64:
			return 8;
		default:
			return 0;
		}
	}

	internal static string GetTypeName(this TypedArrayKind elementType)
	{
		switch (elementType)
		{
		case TypedArrayKind.Int8:
			return StringDecoder2.GetString(1580458059);
		case TypedArrayKind.Uint8:
			return StringDecoder2.GetString(1580458888);
		case TypedArrayKind.Uint8C:
			return StringDecoder2.GetString(1580458907);
		case TypedArrayKind.Int16:
			return StringDecoder2.GetString(1580458409);
		case TypedArrayKind.Uint16:
			return StringDecoder2.GetString(1580458988);
		case TypedArrayKind.Int32:
			return StringDecoder2.GetString(1580458424);
		case TypedArrayKind.Uint32:
			return StringDecoder2.GetString(1580459006);
		case TypedArrayKind.BigInt64:
			return StringDecoder2.GetString(1579498894);
		case TypedArrayKind.BigUint64:
			return StringDecoder2.GetString(1579498906);
		case TypedArrayKind.Float32:
			return StringDecoder2.GetString(1580459739);
		case TypedArrayKind.Float64:
			return StringDecoder2.GetString(1580459748);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Each of the eleven kinds maps to a different accessor on the factory.
	/// </summary>
	internal static IRequestResolver GetArrayView(this TypedArrayKind elementType, ServiceFactory4 typedArray)
	{
		switch (elementType)
		{
		case TypedArrayKind.Int8:
			return typedArray.GetWriterService();
		case TypedArrayKind.Uint8:
			return typedArray.GetSyncService();
		case TypedArrayKind.Uint8C:
			return typedArray.GetLockService();
		case TypedArrayKind.Int16:
			return typedArray.GetMapperService();
		case TypedArrayKind.Uint16:
			return typedArray.GetBrokerService();
		case TypedArrayKind.Int32:
			return typedArray.GetTrackerService();
		case TypedArrayKind.Uint32:
			return typedArray.GetCacheService();
		case TypedArrayKind.BigInt64:
			return typedArray.GetQueueService();
		case TypedArrayKind.BigUint64:
			return typedArray.GetRouterService();
		case TypedArrayKind.Float32:
			return typedArray.GetTimerService();
		case TypedArrayKind.Float64:
			return typedArray.GetSchedulerService();
		default:
			return null;
		}
	}

	/// <summary>
	/// Depends on the enum's numeric order: every kind with a byte value above 5 counts as float,
	/// so reordering the enum changes the result.
	/// </summary>
	internal static bool IsFloatKind(this TypedArrayKind elementType)
	{
		return (byte)elementType > 5;
	}

	/// <summary>
	/// Only byte values 0 to 2 pass. This range is separate from IsFloatKind's, and values 3 to 5
	/// satisfy neither check.
	/// </summary>
	internal static bool IsIntegerKind(this TypedArrayKind elementType)
	{
		return (byte)elementType <= 2;
	}

	/// <summary>
	/// True for exactly BigInt64 and BigUint64.
	/// </summary>
	internal static bool IsBigIntKind(this TypedArrayKind elementType)
	{
		if (elementType != TypedArrayKind.BigUint64)
		{
			return elementType == TypedArrayKind.BigInt64;
		}
		return true;
	}
}
