using System.Collections.Generic;
using System.Collections;
using System;

namespace DraneZo.DataEditor
{
	/// <summary>Represents a dictionary of PDF.</summary>
	public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>, ICollection<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable
	{
		/// <summary>
		/// Entry store that every lookup, add and remove goes through; never null after any
		/// constructor.
		/// </summary>
		private INamedObjectCollection _dictionary;

		/// <summary>
		/// Node handed to ToNativeObject when a value is added, so new strings are created against
		/// it.
		/// </summary>
		private INodeBase _infrastructure;

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> class. </summary>
		/// <param name="resources">The input PdfResources</param>
		public CosPdfDictionary(Resources resources)
		{
			if (resources == null)
			{
				throw new ArgumentNullException();
			}
			// The same Get_Dictionary() result serves as both the owning node and the entry store.
			this.SetDictionary(resources.Get_Dictionary(), resources.Get_Dictionary());
		}

		internal CosPdfDictionary(INamedObjectCollection dictionary)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException();
			}
			this.SetDictionary(dictionary, dictionary);
		}

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> class. </summary>
		/// <param name="infrastructure">The node the new dictionary belongs to.</param>
		internal CosPdfDictionary(INodeBase infrastructure)
		{
			// Starts with a fresh, empty store tied to this node.
			this._infrastructure = infrastructure;
			this._dictionary = new PdfDictionary(infrastructure);
		}

		/// <summary>Create the empty instance of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> class. </summary> <param name="page">The Page contains the dictionary.</param>
		public static CosPdfDictionary CreateEmptyDictionary(DraneZo.Page page)
		{
			if (page == null)
			{
				throw new ArgumentNullException();
			}
			// Bound to the page's pdfLoadedDocument node, so the result is empty and is not stored
			// under any key until added somewhere.
			return new CosPdfDictionary((INodeBase)page.pdfLoadedDocument);
		}

		/// <summary>Create the empty instance of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> class. </summary> <param name="document">The <see cref="T:DraneZo.Document" /> contains the dictionary.</param>
		public static CosPdfDictionary CreateEmptyDictionary(DraneZo.Document document)
		{
			if (document == null)
			{
				throw new ArgumentNullException();
			}
			return new CosPdfDictionary((INodeBase)document.PdfFileMutable);
		}

		/// <summary>Gets all keys of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		public System.Collections.Generic.ICollection<string> AllKeys
		{
			get
			{
				// Unfiltered: every stored key, including those Keys leaves out.
				return _dictionary.GetKeys();
			}
		}

		/// <summary>Gets an <see cref="T:System.Collections.Generic.ICollection`1" /> containing the keys of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <returns>An <see cref="T:System.Collections.Generic.ICollection`1" /> containing the keys of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</returns>
		public ICollection<string> Keys
		{
			get
			{
				// Builds a new list each call, so callers may remove entries while walking it.
				Dictionary<string, IDocumentObject>.KeyCollection keys = _dictionary.GetKeys();
				List<string> list = new List<string>();
				using (Dictionary<string, IDocumentObject>.KeyCollection.Enumerator enumerator = keys.GetEnumerator())
				{
					string title;
					while (enumerator.MoveNext())
					{
						title = enumerator.Current;
						// Only keys whose entry passes IsValidKey are listed; Count, ContainsKey,
						// Remove(string), Clear and CopyTo all depend on this filter.
						if (IsValidKey(title))
						{
							list.Add(title);
						}
					}
				}
				return list;
			}
		}

		/// <summary>Gets an <see cref="T:System.Collections.Generic.ICollection`1" /> containing the values in the  <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <returns>An <see cref="T:System.Collections.Generic.ICollection`1" /> containing the values in the  <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</returns>
		public ICollection<ICosPdfPrimitive> Values
		{
			get
			{
				// Walks AllKeys rather than Keys and keeps only entries TryGetValue can map, so
				// Values.Count can differ from Count.
				ICollection<string> keys = AllKeys;
				List<ICosPdfPrimitive> list = new List<ICosPdfPrimitive>();
				using (System.Collections.Generic.IEnumerator<string> enumerator = keys.GetEnumerator())
				{
					string item;
					while (enumerator.MoveNext())
					{
						item = enumerator.Current;
						ICosPdfPrimitive value;
						if (TryGetValue(item, out value))
						{
							list.Add(value);
						}
					}
				}
				return list;
			}
		}

		/// <summary>Gets the number of key/value pairs contained in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <returns>The number of key/value pairs contained in the  <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</returns>
		public int Count
		{
			get
			{
				// Counts the filtered Keys list, not every stored entry.
				return Keys.Count;
			}
		}

		/// <summary>Always returns <see langword="false" />.</summary>
		/// <returns><see langword="true" /> if the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> is read-only; otherwise, <see langword="false" />.</returns>
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>Gets or sets the object with the specified key.</summary>
		/// <param name="key">The key of the object to get or set.</param>
		/// <returns>The object with the specified key.</returns>
		public ICosPdfPrimitive this[string key]
		{
			get
			{
				// An empty key is rejected with the same exception as a null one.
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException();
				}
				if (TryGetValue(key, out var value))
				{
					return value;
				}
				throw new KeyNotFoundException();
			}
			set
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException();
				}
				// Shares Add's path, so setting and adding behave the same for an existing key.
				Add(key, value);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> contains an element with the specified key.
		/// </summary>
		/// <param name="key">The key of the element to search for.</param>
		/// <returns>
		///     <see langword="true" /> if the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> contains an element with the key; otherwise, <see langword="false" />.
		///   </returns>
		public bool ContainsKey(string key)
		{
			if (!string.IsNullOrEmpty(key))
			{
				// Membership is judged on the filtered Keys list, so a stored entry outside that
				// filter reports false.
				return Keys.Contains(key);
			}
			return default(bool);
		}

		/// <summary>Removes the element with the specified key from the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <param name="key">The key of the element to remove.</param>
		/// <returns>
		///     <see langword="true" /> if the element is successfully removed; otherwise, <see langword="false" />.
		///   </returns>
		public bool Remove(string key)
		{
			// Only keys in the filtered list can be removed this way; a null key is simply not
			// found.
			if (Keys.Contains(key))
			{
				_dictionary.Remove(key);
				return true;
			}
			return false;
		}

		/// <summary>Gets the value associated with the specified key.</summary>
		/// <param name="key">The key of the value to get.</param>
		/// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter. This parameter is passed uninitialized.</param>
		/// <returns>
		///     <see langword="true" /> if the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> contains an element with the specified key; otherwise, <see langword="false" />.
		///   </returns>
		public bool TryGetValue(string key, out ICosPdfPrimitive value)
		{
			// Null or empty keys report not found instead of throwing, unlike the indexer.
			if (string.IsNullOrEmpty(key))
			{
				value = null;
				return false;
			}
			// Reads the store directly, without the Keys filter. The entry is resolved through
			// SelectEntry, as in IsValidKey.
			IDocumentObject pdfDictionaryEntry = NativeObjectHelpers.SelectEntry(_dictionary[key]);
			if (pdfDictionaryEntry == null)
			{
				value = null;
				return false;
			}
			// The checks run in this order and the first non-null accessor decides the wrapper
			// type.
			if (pdfDictionaryEntry.GetSource() != null)
			{
				value = new CosPdfNumber(pdfDictionaryEntry.GetSource().Get_Value());
				return true;
			}
			if (pdfDictionaryEntry.GetAction() != null)
			{
				IDocumentNode pdfString = pdfDictionaryEntry.GetAction();
				value = new CosPdfString(pdfString.GetTag(), pdfString.IsEmpty());
				return true;
			}
			if (pdfDictionaryEntry.GetAttributes() != null)
			{
				value = new CosPdfName(pdfDictionaryEntry.GetAttributes().Get_Name());
				return true;
			}
			if (pdfDictionaryEntry.GetRect() != null)
			{
				value = new CosPdfBoolean(pdfDictionaryEntry.GetRect().Get_Value());
				return true;
			}
			// An entry that also has GetSettings() is not returned as a dictionary and falls
			// through to not found.
			if (pdfDictionaryEntry.Get_Dictionary() != null && pdfDictionaryEntry.GetSettings() == null)
			{
				// A new wrapper on each call, but over the same nested collection, so edits
				// through it reach the stored entry.
				value = new CosPdfDictionary(pdfDictionaryEntry.Get_Dictionary());
				return true;
			}
			// Entries of any other kind are reported missing, so they never appear in Values or in
			// enumeration.
			value = null;
			return false;
		}

		/// <summary>
		/// Adds an element with the provided key and value to the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		/// <param name="key">The key of the element to add.</param>
		/// <param name="value">The value of the element to add.</param>
		public void Add(string key, ICosPdfPrimitive value)
		{
			// value must derive from CosPdfPrimitive; any other ICosPdfPrimitive fails the cast,
			// and null fails on the call.
			_dictionary.Set_Item(key, ((CosPdfPrimitive)value).ToNativeObject(_infrastructure));
		}

		/// <summary>Adds an item to the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <param name="item">The object to add to the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</param>
		public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			Add(item.Key, item.Value);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		public void Clear()
		{
			string key = default(string);
			// Keys returns a separate list, so removing entries during this loop does not disturb
			// it; entries outside the filter are left in place.
			foreach (string key2 in Keys)
			{
				key = key2;
				Remove(key);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> contains a specific key and value.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</param>
		/// <returns>
		///     <see langword="true" /> if the item is found in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />; otherwise, <see langword="false" />.
		///   </returns>
		public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			// Keys and values must both match; values compare through their own Equals.
			if (!TryGetValue(item.Key, out var value))
			{
				return false;
			}
			return value.Equals(item.Value);
		}

		/// <summary>
		/// Copies the elements of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> to an <see cref="T:System.Array" />, starting at particular index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="T:System.Array" /> that is the destination of the elements copied from the  <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />. The <see cref="T:System.Array" /> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
		{
			if (array == null)
			{
				throw new ArgumentNullException();
			}
			// Example: with array length 5, arrayIndex 2 allows at most 3 keys; arrayIndex 5
			// is accepted when there is nothing to copy.
			if (arrayIndex < 0 || arrayIndex > array.Length)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (Keys.Count > array.Length - arrayIndex)
			{
				throw new ArgumentException();
			}
			int num = 0;
			using (IEnumerator<string> enumerator = Keys.GetEnumerator())
			{
				string key;
				while (enumerator.MoveNext())
				{
					key = enumerator.Current;
					if (TryGetValue(key, out var value))
					{
						// Slots follow key order; a key whose value cannot be mapped still uses up
						// its slot and leaves it at default.
						array[arrayIndex + num] = new KeyValuePair<string, ICosPdfPrimitive>(key, value);
					}
					num++;
				}
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</param> <returns>
		///     <see langword="true" /> if item was successfully removed from the  <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />; otherwise,  <see langword="false" />. This method also returns <see langword="false" /> if item is not found in the original <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</returns>
		public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			// A null value is refused before any lookup.
			if (string.IsNullOrEmpty(item.Key) || item.Value == null)
			{
				return false;
			}
			if (!TryGetValue(item.Key, out var value))
			{
				return false;
			}
			if (!value.Equals(item.Value))
			{
				return false;
			}
			// This overload skips the Keys filter and removes whenever the stored value equals the
			// given one.
			_dictionary.Remove(item.Key);
			return true;
		}

		/// <summary>Returns an enumerator that iterates through the entries of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <returns> An <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the entries of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</returns>
		public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
		{
			// Snapshot of the mapped entries, so changing the dictionary while enumerating does
			// not invalidate the enumerator.
			ICollection<string> allKeys = AllKeys;
			List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
			using (IEnumerator<string> enumerator = allKeys.GetEnumerator())
			{
				string key;
				while (enumerator.MoveNext())
				{
					key = enumerator.Current;
					if (TryGetValue(key, out var value))
					{
						list.Add(new KeyValuePair<string, ICosPdfPrimitive>(key, value));
					}
				}
			}
			return list.GetEnumerator();
		}

		/// <summary>Returns an enumerator that iterates through a collection.</summary>
		/// <returns> An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void SetDictionary(INodeBase document, INamedObjectCollection dictionary)
		{
			_infrastructure = document;
			_dictionary = dictionary;
		}

		private bool IsValidKey(string key)
		{
			// SelectEntry runs before the type tests; a missing entry is never valid.
			IDocumentObject pdfDictionaryEntry = NativeObjectHelpers.SelectEntry(_dictionary[key]);
			if (pdfDictionaryEntry == null)
			{
				return false;
			}

			// A dictionary that TryGetValue turns down (GetSettings set) is not listed either.
			if (pdfDictionaryEntry.Get_Dictionary() != null && pdfDictionaryEntry.GetSettings() != null)
			{
				return false;
			}
			return pdfDictionaryEntry.IsNumber() || pdfDictionaryEntry.IsArray() || pdfDictionaryEntry.IsDirty() || pdfDictionaryEntry.IsBoolean() || pdfDictionaryEntry.IsReference();
		}

		internal override IDocumentObject ToNativeObject(INodeBase infrastructure)
		{
			// Wraps this instance's own store; the passed node plays no part.
			return new PdfDictionary(_dictionary);
		}

		/// <summary>Gets the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</summary>
		/// <returns>The <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.</returns>
		public override CosPdfDictionary ToCosPdfDictionary()
		{
			return this;
		}
	}
}
