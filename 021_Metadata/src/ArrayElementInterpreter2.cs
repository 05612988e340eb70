#nullable enable
using GalnoRas.Metadata.Common;
using System.Collections.Generic;

/// <summary>
/// Interprets enumeration values through a fixed string mapping.
/// </summary>
internal sealed class ArrayElementInterpreter2 :
	ValueInterpreterBase,
	IEnumValueInterpreter
{
	#region Enumeration

	/// <summary>
	/// The mapping between raw enum values and their string representations
	/// </summary>
	private static readonly Dictionary<string, string> Enums = new()
	{
		{ StringTable.GetTagName(-510347427), StringTable.GetTagName(-510347700) },
		{ StringTable.GetTagName(-510347405), StringTable.GetTagName(-510347687) },
		{ StringTable.GetTagName(-510280012), StringTable.GetTagName(-510347737) }
	};

	#endregion Enumeration

	/// <summary>
	/// Gets the type of the interpreted value.
	/// </summary>
	public override MetadataPropertyType InterpretedValueType
	{
		get
		{
			// An array type reports its element type; a null value, a byte array or any other type
			// reports Empty.
			var rawValue = ResolveElementValue();

			if (rawValue is not null)
			{
				switch (rawValue.Type)
				{
					// Byte arrays leave the switch without a mapping and end up as Empty, the same
					// as unlisted types.
					case MetadataPropertyType.ByteArray:
						break;
					case MetadataPropertyType.LongArray:
						return MetadataPropertyType.Long;
					case MetadataPropertyType.IntegerArray:
						return MetadataPropertyType.Integer;
					case MetadataPropertyType.DoubleArray:
						return MetadataPropertyType.Double;
					case MetadataPropertyType.StringArray:
						return MetadataPropertyType.String;
				}
			}
			return MetadataPropertyType.Empty;
		}
	}

	/// <summary>
	/// Interprets the enum to the string.
	/// </summary>
	/// <param name="propertyValue">The property value.</param>
	/// <returns>
	/// Converted string.
	/// </returns>
	internal override PropertyValue? ResolveElementValue(PropertyValue propertyValue)
	{
		// The indexer needs IsSupportedValue to admit only strings that are keys of Enums; any
		// other string would throw KeyNotFoundException.
		if (IsSupportedValue(propertyValue.RawValue))
		{
			var enumValue = propertyValue.RawValue as string;
			return new PropertyValue(Enums[enumValue!]);
		}

		return null;
	}

	/// <summary>
	/// Interprets the string to the enum.
	/// </summary>
	/// <param name="propertyValue">The property value.</param>
	/// <returns>
	/// Converted enum.
	/// </returns>
	internal override PropertyValue? FindKeyForValue(PropertyValue propertyValue)
	{
		// A linear scan is enough for three entries. Equals compares strings by value, so a
		// non-string or null raw value never matches and yields null.
		var rawValue = propertyValue.RawValue;
		foreach (var pair in Enums)
			if (Equals(pair.Value, rawValue))
				return new PropertyValue(pair.Key);
		return null;
	}

	/// <summary>
	/// Output enum's string value range
	/// </summary>
    public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}
