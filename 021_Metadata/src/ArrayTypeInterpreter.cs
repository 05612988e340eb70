/*
 * Converts between raw property values and names through a two-entry string map, and reports the
 * element type of the array property it serves. ResolveRawValue looks a raw string up as a key;
 * ToRawValue scans the values to get back to the key.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

internal sealed class ArrayTypeInterpreter : ValueInterpreterBase, IEnumValueInterpreter
{
	private static readonly Dictionary<string, string> valueMap = new Dictionary<string, string>
	{
		{
			StringTable.GetTagName(-510347405),
			StringTable.GetTagName(-510347397)
		},
		{
			StringTable.GetTagName(-510281093),
			StringTable.GetTagName(-510347442)
		}
	};

	/// <summary>
	/// Each array descriptor type gives its element type; ByteArray, any other type or a missing
	/// descriptor gives Empty.
	/// </summary>
	public override MetadataPropertyType InterpretedValueType
	{
		get
		{
			if (GetPropertyDescriptor() != null)
			{
				switch (GetPropertyDescriptor().Type)
				{
				default:
					return MetadataPropertyType.Empty;
				case MetadataPropertyType.LongArray:
					return MetadataPropertyType.Long;
				case MetadataPropertyType.IntegerArray:
					return MetadataPropertyType.Integer;
				case MetadataPropertyType.DoubleArray:
					return MetadataPropertyType.Double;
				case MetadataPropertyType.StringArray:
					return MetadataPropertyType.String;
				case MetadataPropertyType.ByteArray:
					break;
				}
			}
			return MetadataPropertyType.Empty;
		}
	}

	internal override PropertyValue ResolveRawValue(PropertyValue value)
	{
		// The raw value is cast to string and used as a key only when this check passes; otherwise
		// the result is null.
		if (bvm(value.RawValue))
		{
			string key = (string)value.RawValue;
			return new PropertyValue(valueMap[key]);
		}
		return null;
	}

	internal override PropertyValue ToRawValue(PropertyValue value)
	{
		object rawValue = value.RawValue;
		// This is a linear reverse lookup: it returns the first key whose value equals the raw
		// value, or null if none does.
		foreach (KeyValuePair<string, string> item in valueMap)
		{
			if (object.Equals(item.Value, rawValue))
			{
				return new PropertyValue(item.Key);
			}
		}
		return null;
	}

	public GalnoRas.Metadata.Common.IReadOnlyList<string> OutputValueRange { get; }
}
