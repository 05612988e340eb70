using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo
{
	/// <summary>
	/// A class representing a collection entry.
	/// </summary>
	public class CollectionItem
	{
		/// <summary>
		/// Null when the parameterless constructor is used. Then no values are read and IsEmpty is
		/// true.
		/// </summary>
		private readonly IPdfDictionary m_collection_item;
		private Dictionary<string, object> m_values = new Dictionary<string, object>();

		internal CollectionItem() { }

		internal CollectionItem(IPdfDictionary value)
		{
			m_collection_item = value;

			ProcessValues();
		}

		private void ProcessValues()
		{
			string key = default(string);
            IPdfDictionary entry = default(IPdfDictionary);
			// Each key becomes a field name. The skipped key is also skipped by CollectionSchema,
			// so it never becomes a field.
			foreach (string item in m_collection_item.Keys())
			{
				key = item;
                if (key == ResourceStrings.GetString(643887610))
					continue;

				// A dictionary entry holds its value under a separate key plus an optional prefix.
				// Without that value key the field is dropped. A direct value gets an empty
				// prefix.
				if (m_collection_item[key].IsDictionary())
				{
					IPdfDictionary next = m_collection_item[key].ToDictionary();
					string prefix = string.Empty;

                    if (next.ContainsKey(ResourceStrings.GetString(643884569)))
						prefix = next[ResourceStrings.GetString(643884569)].ToOptionSet().GetDescription();

					entry = next;
                    if (entry.ContainsKey(ResourceStrings.GetString(643878822)))
                        SetValue(entry[ResourceStrings.GetString(643878822)], key, prefix);
				}
				else
				{
					SetValue(m_collection_item[key], key, string.Empty);
				}
			}
		}

		private void SetValue(IDocumentNode3 p, string key, string prefix)
		{
			// Only numbers and strings are stored. Other node types are ignored, so their keys
			// never appear in AllNames.
			if (p.IsNumber())
			{
				var value = p.ToNumber().ToDouble();
				// A number with a fraction is kept as a double, a whole number as an int. For
				// example, 3.5 gives Value<double> 3.5 and 4.0 gives Value<int> 4.
				if (!AnnotationFactory.IsEqual(0d, value % 1d)) // if it is a real value
				{
					m_values[key] = new Value<double>(prefix, value);
				}
				else
				{
					m_values[key] = new Value<int>(prefix, p.ToNumber().ToInt32());
				}
			}
			else if (p.IsString())
			{
				var text = p.ToOptionSet();

				DateTime result;
				// A string that parses as a date is stored only as DateTime, so TryGetTextValue
				// returns false for it.
				if (DateParser.TryParse(text, out result))
					m_values[key] = new Value<DateTime>(prefix, result);
				else
				{
					var name = text.GetDescription();
					m_values[key] = new Value<string>(prefix, name);
				}
			}
		}

		/// <summary>
		/// Gets a value showing if the <see cref="CollectionItem"/> doesn't contains any fields.
		/// </summary>
		public bool IsEmpty { get { return m_values.Count == 0; } }

		/// <summary>
		/// Checks if certain field name is reserved.
		/// </summary>
		/// <param name="name">Field name.</param>
		public bool HasName(string name)
		{
			return m_values.ContainsKey(name);
		}

		/// <summary>
		/// Gets all possible field names from this <see cref="CollectionItem"/>.
		/// </summary>
		public System.Collections.Generic.ICollection<string> AllNames
		{
			get
			{
				// Only fields that were stored as a number, text or date appear here.
				return m_values.Keys;
			}
		}

		/// <summary>
		/// Attempts to get <see cref="int"/> value behind the name.
		/// </summary>
		/// <param name="name">Field name.</param>
		/// <param name="value">The value of the field with specified name.</param>
		/// <returns>True if value has correct type, otherwise false.</returns>
		public bool TryGetIntValue(string name, out Value<int> value)
		{
            value = null;

            object rawValue;
            // Returns false both for a missing name and for a value of another type. For example,
            // a field read as 4 fails TryGetDoubleValue.
            if (m_values.TryGetValue(name, out rawValue))
                value = rawValue as Value<int>;

            return value != null;
        }

		/// <summary>
		/// Attempts to get <see cref="double"/> value behind the name.
		/// </summary>
		/// <param name="name">Field name.</param>
		/// <param name="value">The value of the field with specified name.</param>
		/// <returns>True if value has correct type, otherwise false.</returns>
		public bool TryGetDoubleValue(string name, out Value<double> value)
		{
            value = null;

            object rawValue;
            if (m_values.TryGetValue(name, out rawValue))
                value = rawValue as Value<double>;

            return value != null;
        }

		/// <summary>
		/// Attempts to get <see cref="string"/> value behind the name.
		/// </summary>
		/// <param name="name">Field name.</param>
		/// <param name="value">The value of the field with specified name.</param>
		/// <returns>True if value has correct type, otherwise false.</returns>
		public bool TryGetTextValue(string name, out Value<string> value)
		{
            value = null;

            object rawValue;
            if (m_values.TryGetValue(name, out rawValue))
                value = rawValue as Value<string>;

            return value != null;
        }

		/// <summary>
		/// Attempts to get <see cref="DateTime"/> value behind the name.
		/// </summary>
		/// <param name="name">Field name.</param>
		/// <param name="value">The value of the field with specified name.</param>
		/// <returns>True if value has correct type, otherwise false.</returns>
		public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
		{
            value = null;

            object rawValue;
            if (m_values.TryGetValue(name, out rawValue))
                value = rawValue as Value<DateTime>;

            return value != null;
        }

		/// <summary>
		/// Represents a typed value with prefix.
		/// </summary>
		/// <typeparam name="T">Type of the value.</typeparam>
		public class Value<T>
		{
			readonly string m_prefix;
			readonly T m_data;

            /// <summary>
            /// This constructor needed to work with a field value without a prefix.
            /// </summary>
            internal Value()
            {
                // Holds default(T) with an empty prefix.
                m_data = default(T);
                m_prefix = string.Empty;
            }

			internal Value(string prefix, T data)
			{
				m_data = data;
				m_prefix = prefix;
			}

			/// <summary>
			/// Gets the prefix of the value.
			/// </summary>
			public string Prefix { get { return m_prefix; } }

			/// <summary>
			/// Gets the inner value.
			/// </summary>
			public T Data { get { return m_data; } }
		}
	}
}
