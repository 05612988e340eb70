using System;

namespace DraneZo
{
	/// <summary>
	/// Represents XMP metadata field.
	/// </summary>
	public class XmpField
	{
		private string prefix;

		private string namespaceUri;

		private string localName;

		private XmpValue fieldValue;

		internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
		{
			SetPrefix(prefix);
			SetLocalName(localName);
			SetNamespaceUri(namespaceUri);
			SetValue(value);
		}

		/// <summary>
		/// This is the value returned when a search finds nothing. IsEmpty compares names, not
		/// references, so any field whose prefix, local name and namespace are all empty strings
		/// also counts as empty.
		/// </summary>
		private static readonly XmpField empty = new XmpField(string.Empty, string.Empty, string.Empty, null);

		private static readonly XmpField lang = new XmpField(StringTable5.Lookup(-844734444), StringTable5.Lookup(-844722838), StringTable5.Lookup(-844943202), new XmpValue(StringTable5.Lookup(-844749351)));

		/// <summary>
		/// Field to keep empty result at searching fields by NS.
		/// </summary>
		public static XmpField Empty => empty;

		/// <summary>
		/// Field to keep language neitral property.
		/// </summary>
		public static XmpField Lang => lang;

		/// <summary>
		/// Gets field prefix.
		/// </summary>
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

		private void SetPrefix(string value)
		{
			prefix = value;
		}

		/// <summary>
		/// Gets field namespace URI.
		/// </summary>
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

		private void SetNamespaceUri(string value)
		{
			namespaceUri = value;
		}

		/// <summary>
		/// Gets field local name.
		/// </summary>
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

		private void SetLocalName(string value)
		{
			localName = value;
		}

		/// <summary>
		/// Gets field name.
		/// </summary>
		public string Name => string.Format(StringTable5.Lookup(-845092961), Prefix, LocalName);

		/// <summary>
		/// Gets field value.
		/// </summary>
		public XmpValue Value
		{
			get
			{
				return fieldValue;
			}
		}

		internal void SetValue(XmpValue value)
		{
			fieldValue = value;
		}

		/// <summary>
		/// Gets field type.
		/// </summary>
		public XmpFieldType FieldType
		{
			get
			{
				// Array is tested first, so a value that reports both array and structure is
				// classed as Array. Value must be non-null here.
				if (Value.IsArray)
				{
					return XmpFieldType.Array;
				}
				if (Value.IsStructure || Value.IsNamedValues)
				{
					return XmpFieldType.Struct;
				}
				return XmpFieldType.Property;
			}
		}

		/// <summary>
		/// Gets value that indicates whether this field is empty.
		/// </summary>
		public bool IsEmpty => Empty == this;

		/// <summary>
		/// Determines whether the specified System.Object is equal to the current System.Object.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is XmpField)
			{
				XmpField xmpField = (XmpField)obj;
				// Equality ignores the value: fields with the same prefix, local name and
				// namespace are equal whatever they hold.
				if (xmpField.LocalName == LocalName && xmpField.NamespaceUri == NamespaceUri && xmpField.Prefix == Prefix)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		public override int GetHashCode()
		{
			// Throws if NamespaceUri is null.
			return Name.GetHashCode() + NamespaceUri.GetHashCode();
		}

		/// <summary>
		/// Equals operator.
		/// </summary>
		public static bool operator ==(XmpField field1, XmpField field2)
		{
			// The casts to object keep these null checks from calling this operator again.
			if ((object)field1 == null)
			{
				return (object)field2 == null;
			}
			return field1.Equals(field2);
		}

		/// <summary>
		/// Not equals operator.
		/// </summary>
		public static bool operator !=(XmpField field1, XmpField field2)
		{
			return !(field1 == field2);
		}

		/// <summary>
		/// Represents current field as an array of structured fields.
		/// </summary>
		/// <returns>Array of structure fields.</returns>
		public XmpField[] ToStructure()
		{
			// Only struct-typed fields yield sub-fields; arrays and plain properties return null.
			if (FieldType == XmpFieldType.Struct)
			{
				return Value.ToStructure();
			}
			return null;
		}

		/// <summary>
		/// Represents current field as an array of field values.
		/// </summary>
		/// <returns>Array of string.</returns>
		public XmpValue[] ToArray()
		{
			if (FieldType == XmpFieldType.Struct || FieldType == XmpFieldType.Array)
			{
				// The elements are copied into a new array, so changes to the returned array do
				// not reach the array Value produced.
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
}
