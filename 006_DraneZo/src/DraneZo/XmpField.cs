/*
 * Describes one XMP field: a prefix, local name and namespace URI plus an XmpValue, which it
 * classifies as array, struct or plain property from the value's flags. Equality compares only the
 * three name strings and ignores the value. The == operator routes through Equals, so IsEmpty
 * holds for any field whose names match the shared Empty instance. ToStructure and ToArray return
 * null when the field's type does not fit the request.
 */
using System;
using System.Text;

namespace DraneZo;

public class XmpField
{
	/// <summary>
	/// Shared sentinel behind Empty; its value is null, and IsEmpty matches it by name rather than
	/// by reference.
	/// </summary>
	private static readonly XmpField empty = new XmpField(string.Empty, string.Empty, string.Empty, null);

	private static readonly XmpField lang = new XmpField(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580674059), StringDecoder2.GetString(1580375901), new XmpValue(StringDecoder2.GetString(1580696624)));

	private string prefix;

	private string namespaceUri;

	private string localName;

	private XmpValue value;

	public static XmpField Empty => empty;

	public static XmpField Lang => lang;

	public string Prefix
	{
		get
		{
			return prefix;
		}
		set
		{
			prefix = value;
		}
	}

	public string NamespaceUri
	{
		get
		{
			return namespaceUri;
		}
		set
		{
			namespaceUri = value;
		}
	}

	public string LocalName
	{
		get
		{
			return localName;
		}
		set
		{
			localName = value;
		}
	}

	public string Name => string.Format(StringDecoder2.GetString(1580289442), Prefix, LocalName);

	public XmpValue Value => value;

	public XmpFieldType FieldType
	{
		get
		{
			// Array is tested first, so a value flagged both as array and as structure reports
			// Array; structure or named values both map to Struct.
			if (Value.IsArray)
			{
				return XmpFieldType.Array;
			}
			if (!Value.IsStructure && !Value.IsNamedValues)
			{
				return XmpFieldType.Property;
			}
			return XmpFieldType.Struct;
		}
	}

	public bool IsEmpty => Empty == this;

	/// <summary>
	/// The value may be null, as the Empty sentinel shows.
	/// </summary>
	internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
	{
		SetPrefix(prefix);
		SetLocalName(localName);
		SetNamespaceUri(namespaceUri);
		SetValue(value);
	}

	private void SetPrefix(string a)
	{
		prefix = a;
	}

	private void SetNamespaceUri(string a)
	{
		namespaceUri = a;
	}

	private void SetLocalName(string a)
	{
		localName = a;
	}

	internal void SetValue(XmpValue newValue)
	{
		value = newValue;
	}

	public override bool Equals(object obj)
	{
		if (obj is XmpField)
		{
			XmpField xmpField = obj as XmpField;
			// Value is not compared, so two fields with the same names but different values are
			// equal.
			if (xmpField.LocalName == LocalName && xmpField.NamespaceUri == NamespaceUri && xmpField.Prefix == Prefix)
			{
				return true;
			}
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Equal fields have the same Prefix, LocalName and NamespaceUri, so their hashes agree, as
		// Equals requires.
		return Name.GetHashCode() + NamespaceUri.GetHashCode();
	}

	public static bool operator ==(XmpField field1, XmpField field2)
	{
		// Null is handled here so that Equals is never called on a null left operand; null == null
		// is true.
		if (ReferenceEquals(field1, null))
		{
			return ReferenceEquals(field2, null);
		}
		return field1.Equals(field2);
	}

	public static bool operator !=(XmpField field1, XmpField field2)
	{
		return !(field1 == field2);
	}

	public XmpField[] ToStructure()
	{
		if (FieldType == XmpFieldType.Struct)
		{
			return Value.ToStructure();
		}
		return null;
	}

	public XmpValue[] ToArray()
	{
		if (FieldType == XmpFieldType.Struct || FieldType == XmpFieldType.Array)
		{
			// The copy is a new array, so replacing its slots leaves the array from Value.ToArray
			// untouched, while the XmpValue objects themselves stay shared.
			XmpValue[] array = Value.ToArray();
			int num = array.Length;
			XmpValue[] array2 = new XmpValue[num];
			for (int i = 0; i < num; i++)
			{
				array2[i] = array[i];
			}
			return array2;
		}
		return null;
	}
}
