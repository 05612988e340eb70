using System;
namespace DraneZo
{
	/// <summary>
	/// Represents a field in XMP.
	/// </summary>
	public class XmpField
	{
		string m_prefix;//The prefix for the XMP field.
		string m_namespaceUri;//TThe namespace URI for the XMP field.
		string m_localName;//The local name for the XMP field.
		XmpValue m_value;
		/// <summary>
		/// Initializes a new instance of the <see cref="XmpField"/> class.
		/// </summary>
		/// <param name="prefix">The prefix for the XMP field.</param>
		/// <param name="localName">The local name for the XMP field.</param>
		/// <param name="namespaceUri">The namespace URI for the XMP field.</param>
		/// <param name="value">The value of the XMP field.</param>
		internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
		{
			// Each part is stored unchanged, so null or empty strings are accepted.
			SetPrefix(prefix);
			SetLocalName(localName);
			SetNamespaceUri(namespaceUri);
			SetValue(value);
		}

		/// <summary>
		/// Gets an empty XMP field.
		/// </summary>
		static readonly XmpField empty = new XmpField(string.Empty, string.Empty, string.Empty, null);
		public static XmpField Empty
		{
			get { return empty; }
		}
		/// <summary>
		/// Gets an language XMP field.
		/// </summary>
		static readonly XmpField lang = new XmpField("xml", "lang", "http://www.w3.org/XML/1998/namespace", new XmpValue("NONE"));
		public static XmpField Lang
		{
			get { return lang; }
		}
		/// <summary>
		/// Gets the prefix for the XMP field.
		/// </summary>
		public string Prefix { get { return m_prefix; } set { m_prefix = value; } }
		//internalUse only
		void SetPrefix(string data)
		{
			m_prefix = data;
		}
		/// <summary>
		/// Gets the namespace URI for the XMP field.
		/// </summary>
		public string NamespaceUri { get { return m_namespaceUri; } set { m_namespaceUri = value; } }
		//internalUse only
		void SetNamespaceUri(string data)
		{
			m_namespaceUri = data;
		}
		
		/// <summary>
		/// Gets the local name for the XMP field.
		/// </summary>
		public string LocalName { get { return m_localName; } set { m_localName = value; } }
		//internalUse only
		void SetLocalName(string data)
		{
			m_localName = data;
		}
		/// <summary>
		/// Gets the name of the XMP field.
		/// </summary>
		public string Name
		{
			get
			{
				// Joins prefix and local name with a colon, for example "dc" and "title" give
				// "dc:title"; a null prefix gives ":title".
				return string.Format("{0}:{1}", Prefix, LocalName);
			}
		}

		/// <summary>
		/// Gets the value of the XMP field.
		/// </summary>
		public XmpValue Value { get { return m_value; } }
		/// <summary>
		/// Value has only this internal setter, so outside code cannot replace a field's value.
		/// </summary>
		internal void SetValue(XmpValue data)
		{
			m_value = data;
		}
		/// <summary>
		/// Gets the type of the XMP field.
		/// </summary>
		public XmpFieldType FieldType
		{
			get
			{
				// Array is checked first, so a value that is both an array and a structure reports
				// Array.
				if (Value.IsArray)
					return XmpFieldType.Array;
				// Named values count as Struct, the same as structures.
				if (Value.IsStructure || Value.IsNamedValues)
					return XmpFieldType.Struct;
				else
					return XmpFieldType.Property;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the XMP field is empty.
		/// </summary>
		public bool IsEmpty
		{
			// The comparison uses the overloaded ==, which compares names, so any field with empty
			// prefix, local name and namespace counts as empty, not only the Empty instance.
			get { return Empty == this; }
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="XmpField"/>.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// Equality ignores the value. Two fields with the same prefix, local name and
			// namespace URI are equal even when their values differ.
			if (obj is XmpField)
			{
				var field = (XmpField)obj;
				if (field.LocalName == LocalName && field.NamespaceUri == NamespaceUri && field.Prefix == Prefix)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the hash code for the current object.
		/// </summary>
		/// <returns>The hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// Built only from the parts Equals compares, so equal fields always hash the same.
			return Name.GetHashCode() + NamespaceUri.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified <see cref="XmpField"/> objects are equal.
		/// </summary>
		/// <param name="field1">The first <see cref="XmpField"/> object to compare.</param>
		/// <param name="field2">The second <see cref="XmpField"/> object to compare.</param>
		/// <returns>true if the specified objects are equal; otherwise, false.</returns>
		public static bool operator ==(XmpField field1, XmpField field2)
		{
			// Checks for null by reference first, because comparing with == here would call this
			// operator again.
			if (ReferenceEquals(field1, null))
				return ReferenceEquals(field2, null);
			return field1.Equals(field2);
		}

		/// <summary>
		/// Determines whether the specified <see cref="XmpField"/> objects are not equal.
		/// </summary>
		/// <param name="field1">The first <see cref="XmpField"/> object to compare.</param>
		/// <param name="field2">The second <see cref="XmpField"/> object to compare.</param>
		/// <returns>true if the specified objects are not equal; otherwise, false.</returns>
		public static bool operator !=(XmpField field1, XmpField field2)
		{
			return !(field1 == field2);
		}

		/// <summary>
		/// Converts the XMP field to a structure if the field type is a structure.
		/// </summary>
		/// <returns>An array of XmpField objects representing the structure, or null if the field is not a structure.</returns>
		public XmpField[] ToStructure()
		{
			// Array fields return null here, even though ToArray accepts them.
			if (FieldType == XmpFieldType.Struct)
				return Value.ToStructure();

			return null;
		}

		/// <summary>
		/// Converts the XMP field to an array if the field type is a structure or an array.
		/// </summary>
		/// <returns>An array of XmpValue objects, or null if the field is neither a structure nor an array.</returns>
		public XmpValue[] ToArray()
		{
			if (FieldType == XmpFieldType.Struct || FieldType == XmpFieldType.Array)
			{
				// Copies into a new array, so replacing entries in the result leaves the field's
				// array unchanged. The XmpValue objects themselves are shared.
				var values = Value.ToArray();
				int length = values.Length;
				var array = new XmpValue[length];
				for (int i = 0; i < length; i++)
					array[i] = values[i];

				return array;
			}

			return null;
		}
	}
}
