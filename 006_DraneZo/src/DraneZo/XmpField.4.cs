/*
 * Models one XMP field as a prefix, local name, namespace URI and XmpValue, and derives its kind
 * (array, struct or plain property) from that value. Equality and hashing use only the name parts
 * and ignore the value; the == operator does a null check and then calls Equals. Two shared
 * instances exist: Empty, which has empty names and a null value, and Lang, which has a fixed name
 * and value. ToStructure and ToArray return null unless the derived kind allows them.
 */
using System;

namespace DraneZo
{
	public class XmpField
	{
		/// <summary>
		/// Value may be null, as the Empty instance shows.
		/// </summary>
		internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
		{
			this.SetPrefix(prefix);
			this.SetLocalName(localName);
			this.SetNamespaceUri(namespaceUri);
			this.setValue(value);
		}

		public static XmpField Empty
		{
			get
			{
				return XmpField.empty;
			}
		}

		public static XmpField Lang
		{
			get
			{
				return XmpField.lang;
			}
		}

		public string Prefix
		{
			get
			{
				return this.prefix;
			}
			set
			{
				this.prefix = value;
			}
		}

		private void SetPrefix(string value)
		{
			this.prefix = value;
		}

		public string NamespaceUri
		{
			get
			{
				return this.namespaceUri;
			}
			set
			{
				this.namespaceUri = value;
			}
		}

		private void SetNamespaceUri(string value)
		{
			this.namespaceUri = value;
		}

		public string LocalName
		{
			get
			{
				return this.localName;
			}
			set
			{
				this.localName = value;
			}
		}

		private void SetLocalName(string value)
		{
			this.localName = value;
		}

		public string Name
		{
			get
			{
				// Joins prefix and local name with a format string from StringTable; GetHashCode
				// depends on this result.
				return string.Format(StringTable.bcuv(516385837), this.Prefix, this.LocalName);
			}
		}

		public XmpValue Value
		{
			get
			{
				return this.value;
			}
		}

		internal void setValue(XmpValue value)
		{
			this.value = value;
		}

		public XmpFieldType FieldType
		{
			get
			{
				// Reads Value, so it needs a non-null value. Array is tested first, so a value
				// that is both an array and a structure reports Array.
				if (this.Value.IsArray)
				{
					return XmpFieldType.Array;
				}
				if (this.Value.IsStructure || this.Value.IsNamedValues)
				{
					return XmpFieldType.Struct;
				}
				return XmpFieldType.Property;
			}
		}

		public bool IsEmpty
		{
			get
			{
				// Uses the overloaded ==, so any field with empty prefix, local name and namespace
				// counts as empty, whatever its value.
				return XmpField.Empty == this;
			}
		}

		public override bool Equals(object obj)
		{
			if (obj is XmpField)
			{
				XmpField xmpField = (XmpField)obj;
				if (xmpField.LocalName == this.LocalName && xmpField.NamespaceUri == this.NamespaceUri && xmpField.Prefix == this.Prefix)
				{
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Equal fields share prefix, local name and namespace, so they give the same Name and
			// the same hash.
			return this.Name.GetHashCode() + this.NamespaceUri.GetHashCode();
		}

		public static bool operator ==(XmpField field1, XmpField field2)
		{
			// The cast to object stops this check from calling the operator again. Two nulls are
			// equal, and null never equals an instance.
			if ((object)field1 == null)
			{
				return (object)field2 == null;
			}
			return field1.Equals(field2);
		}

		public static bool operator !=(XmpField field1, XmpField field2)
		{
			return !(field1 == field2);
		}

		public XmpField[] ToStructure()
		{
			if (this.FieldType == XmpFieldType.Struct)
			{
				return this.Value.ToStructure();
			}
			return null;
		}

		public XmpValue[] ToArray()
		{
			if (this.FieldType == XmpFieldType.Struct || this.FieldType == XmpFieldType.Array)
			{
				// The elements go into a new array, so callers can replace entries without
				// changing the array that Value returned. The XmpValue objects themselves are
				// shared.
				XmpValue[] values = this.Value.ToArray();
				int count = values.Length;
				XmpValue[] array = new XmpValue[count];
				for (int i = 0; i < count; i++)
				{
					array[i] = values[i];
				}
				return array;
			}
			return null;
		}

		/// <summary>
		/// Backs Empty. Its value is null, so FieldType, ToArray and ToStructure need a real value
		/// and are not meant for this instance.
		/// </summary>
		private static readonly XmpField empty = new XmpField(string.Empty, string.Empty, string.Empty, null);

		private static readonly XmpField lang = new XmpField(StringTable.bcuv(516025109), StringTable.bcuv(515966507), StringTable.bcuv(516209412), new XmpValue(StringTable.bcuv(516009562)));

		private string prefix;

		private string namespaceUri;

		private string localName;

		private XmpValue value;
	}
}
