using System;
using System.Collections.Generic;


namespace DraneZo
{
	/// <summary>
	/// Represents a collection item dictionary.
	/// </summary>
	public class CollectionItem
	{
		/// <summary>
		/// The collection item dictionary.
		/// </summary>
		private readonly IPropertyMap _entry;

		/// <summary>
		/// Collection item values.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, object> collectionItemValueCollection = new System.Collections.Generic.Dictionary<string, object>();


		/// <summary>
		/// Collection item entry constructor.
		/// </summary>
		internal CollectionItem()
		{
		}

		/// <summary>
		/// Collection item constructor.
		/// </summary>
		/// <param name="dictionary">Collection item dictionary</param>
		internal CollectionItem(IPropertyMap dictionary)
		{
			this._entry = dictionary;
			this.InitializeItems();
		}

		/// <summary>
		/// Fills the values from the collection item dictionary.
		/// </summary>
		private void InitializeItems()
		{
			string key = null;
			IPropertyMap itemDictionary = null;
			foreach (string text in this._entry.GetKeys())
			{
				// This key is skipped here, and CollectionSchema skips the same key.
				if (text == ResourceStrings.GetString(8917851))
				{
					continue;
				}
				key = text;
				// A dictionary entry supplies its value through D and an optional Prefix; a
				// dictionary without D adds nothing.
				if (this._entry[key].IsDictionary())
				{
					itemDictionary = this._entry[key].ToDictionary();
					string text2 = string.Empty;
					if (itemDictionary.ContainsKey("Prefix"))
					{
						text2 = itemDictionary["Prefix"].ToTextBuffer().GetName();
					}
					if (itemDictionary.ContainsKey("D"))
					{
						this.AddValue(itemDictionary["D"], key, text2);
						continue;
					}
					continue;
				}
				// A direct value is stored with an empty prefix.
				this.AddValue(this._entry[key], key, string.Empty);
			}
		}

		/// <summary>
		/// Adds a value in "items" dictionary.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="name">The name of value.</param>
		/// <param name="prefix">The prefix name of value.</param>
		private void AddValue(PdfObject value, string name, string prefix)
		{
			// Whole numbers are stored as int and others as double. For example, 3.0 becomes
			// Value<int>(3) and 2.5 becomes Value<double>(2.5), so TryGetDoubleValue on the 3.0
			// entry returns false.
			if (value.IsNumber())
			{
				double num = value.ToNumber().ToDouble();
				if (FloatingPointUtils.AreEqual(0.0, num % 1.0))
				{
					this.collectionItemValueCollection[name] = new CollectionItem.Value<int>(prefix, value.ToNumber().ToInt32());
				}
				else
				{
					this.collectionItemValueCollection[name] = new CollectionItem.Value<double>(prefix, num);
				}
				return;
			}
			// Date parsing is tried first, so date-like text is stored only as DateTime and
			// TryGetTextValue fails for it. Values that are neither numbers nor strings are
			// dropped.
			if (value.IsString())
			{
				ITextBuffer text = value.ToTextBuffer();
				DateTime date;
				if (DateTimeParser.TryParse(text, out date))
				{
					this.collectionItemValueCollection[name] = new CollectionItem.Value<DateTime>(prefix, date);
					return;
				}
				string text2 = text.GetName();
				this.collectionItemValueCollection[name] = new CollectionItem.Value<string>(prefix, text2);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the collection item is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Only stored values count, so an item built with the parameterless constructor,
				// or one whose entries were all skipped or dropped, is empty.
				return this.collectionItemValueCollection.Count == 0;
			}
		}

		/// <summary>
		/// Determines whether the dictionary contains a specific name.
		/// </summary>
		/// <param name="name">The name of item.</param>
		/// <returns></returns>
		public bool HasName(string name)
		{
			return this.collectionItemValueCollection.ContainsKey(name);
		}

		/// <summary>
		/// Gets all names of dictionary.
		/// </summary>
		public System.Collections.Generic.ICollection<string> AllNames
		{
			get
			{
				// This returns the dictionary's live key view, not a copy.
				return this.collectionItemValueCollection.Keys;
			}
		}

		/// <summary>
		/// Gets the value with an int type.
		/// </summary>
		/// <param name="name">The name of item.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool TryGetIntValue(string name, out CollectionItem.Value<int> value)
		{
			// Returns false with value null both when the name is missing and when the value was
			// stored under another type.
			value = null;
			object value2;
			if (this.collectionItemValueCollection.TryGetValue(name, out value2))
			{
				value = (value2 as CollectionItem.Value<int>);
				if (value != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the value with a double type.
		/// </summary>
		/// <param name="name">The name of item.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool TryGetDoubleValue(string name, out CollectionItem.Value<double> value)
		{
			value = null;
			object value2;
			if (this.collectionItemValueCollection.TryGetValue(name, out value2))
			{
				value = (value2 as CollectionItem.Value<double>);
				if (value != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the value with a string type.
		/// </summary>
		/// <param name="name">The name of item.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool TryGetTextValue(string name, out CollectionItem.Value<string> value)
		{
			value = null;
			object value2;
			if (this.collectionItemValueCollection.TryGetValue(name, out value2))
			{
				value = (value2 as CollectionItem.Value<string>);
				if (value != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the value with a <see cref="T:System.DateTime" /> type.
		/// </summary>
		/// <param name="name">The name of item.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool TryGetDateTimeValue(string name, out CollectionItem.Value<DateTime> value)
		{
			value = null;
			object value2;
			if (this.collectionItemValueCollection.TryGetValue(name, out value2))
			{
				value = (value2 as CollectionItem.Value<DateTime>);
				if (value != null)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Represents a collection item value.
		/// </summary>
		/// <typeparam name="T">Return value type.</typeparam>
		public class Value<T>
		{
			/// <summary>
			/// The name prefix.
			/// </summary>
			private readonly string prefix;

			/// <summary>
			/// The value data.
			/// </summary>
			private readonly T data;

			/// <summary>
			/// Collection item value constructor.
			/// </summary>
			internal Value()
			{
				// The default data is 0 for numbers, null for string and DateTime.MinValue for
				// dates, with an empty prefix.
				data = default(T);
				prefix = string.Empty;
			}

			/// <summary>
			/// Collection item value constructor.
			/// </summary>
			/// <param name="prefix">Prefix string</param>
			/// <param name="data">Data value</param>
			internal Value(string prefix, T data)
			{
				this.data = data;
				this.prefix = prefix;
			}

			/// <summary>
			/// Gets the prefix of the name.
			/// </summary>
			public string Prefix => prefix;

			/// <summary>
			/// Gets the collection item value.
			/// </summary>
			public T Data => data;
		}
	}
}
