using System;
using System.Collections.Generic;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a dictionary object in a PDF document. Dictionary objects are the main
	/// building blocks of a PDF document. Each dictionary usually has a Type entry which identifies
	/// the type of object the dictionary describes. Examples of the type dictionaries include the
	/// catalog dictionary, page dictionary, border style dictionary, graphics state parameter dictionary,
	/// and others. The values associated with the keys can be objects of any type: Boolean values, integers,
	/// real numbers, strings, names, arrays, dictionaries, streams, or the null object.
	/// This type implements the IDictionary interface.
	/// This type uses DraneZo.ICosPdfPrimitive.ToCosPdfDictionary method.
	/// </summary>
	public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>, ICollection<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable<KeyValuePair<string, ICosPdfPrimitive>>, System.Collections.IEnumerable
	{
		/// <summary>
		/// Reads and writes go straight to this node; the wrapper keeps no copy of the entries.
		/// </summary>
		private IDictionaryNode dictionary;

		private INodeInfo document;

		/// <summary>
		/// Gets sthe collection of unique names that are the keys.
		/// </summary>
		/// <returns>The collection of unique names that are the keys.</returns>
		public System.Collections.Generic.ICollection<string> AllKeys
		{
			get
			{
				// Every key stored in the node, including those that IsKeyVisible leaves out of
				// Keys.
				System.Collections.Generic.Dictionary<string, IPdfObject>.KeyCollection obj = this.dictionary.GetKeys();

				return obj;
			}
		}

		/// <inheritdoc />
		public System.Collections.Generic.ICollection<string> Keys
		{
			get
			{
				// A new list is built on each call, so it is a snapshot that later edits do not
				// change, and Count rebuilds it every time.
				System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
				foreach (string key in this.dictionary.GetKeys())
				{
					if (!this.IsKeyVisible(key))
					{

						continue;
					}
					list.Add(key);
				}

				return list;
			}
		}

		/// <inheritdoc />
		public System.Collections.Generic.ICollection<DraneZo.DataEditor.ICosPdfPrimitive> Values
		{
			get
			{
				System.Collections.Generic.List<DraneZo.DataEditor.ICosPdfPrimitive> list = new System.Collections.Generic.List<DraneZo.DataEditor.ICosPdfPrimitive>();
				// Walks AllKeys rather than Keys, so entries left out of Keys and Count can still
				// appear here when TryGetValue accepts them.
				foreach (string key in this.AllKeys)
				{
					DraneZo.DataEditor.ICosPdfPrimitive value;
					if (!this.TryGetValue(key, out value))
					{

						continue;
					}
					list.Add(value);
				}

				return list;
			}
		}

		/// <summary>
		/// Gets the count of stored values.
		/// </summary>
		/// <returns>The count of values.</returns>
		public int Count
		{
			get
			{
				int count = this.Keys.Count;

				return count;
			}
		}

		/// <inheritdoc />
		public bool IsReadOnly
		{
			get
			{

				return false;
			}
		}

		/// <inheritdoc />
		public ICosPdfPrimitive this[string key]
		{
			get
			{
				// An empty key throws ArgumentNullException as well as a null one.
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException("key");
				}
				ICosPdfPrimitive value;
				if (!this.TryGetValue(key, out value))
				{
					throw new KeyNotFoundException("The given key was not found in the dictionary.");
				}

				return value;
			}
			set
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException("key");
				}
				// Goes through Add, so the value must derive from CosPdfPrimitive.
				this.Add(key, value);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> class.
		/// </summary>
		public CosPdfDictionary(Resources resources)
		{
			if (resources == null)
			{
				throw new ArgumentNullException("resources");
			}
			// Each argument comes from its own GetResourceDictionary call, used once as the
			// document handle and once as the entry node.
			this.Initialize(resources.GetResourceDictionary(), resources.GetResourceDictionary());
		}

		internal CosPdfDictionary(INodeInfo document)
		{
			this.document = document;
			// Binds to the given document and starts on a new node; both CreateEmptyDictionary
			// overloads come here.
			this.dictionary = new ContentStream(document);
		}

		internal CosPdfDictionary(IDictionaryNode dict)
		{
			if (dict == null)
			{
				throw new ArgumentNullException("dict");
			}
			this.Initialize(dict, dict);
		}

		/// <summary>
		/// Create a new dictionary
		/// </summary>
		/// <param name="page">The page to create dictionary.</param>
		/// <returns>The new instance of DraneZo.DataEditor.CosPdfDictionary class.</returns>
		public static CosPdfDictionary CreateEmptyDictionary(Page page)
		{
			if (page == null)
			{
				throw new ArgumentNullException("page");
			}
			CosPdfDictionary cosPdfDictionary = new CosPdfDictionary(page.NodeInfo);

			return cosPdfDictionary;
		}

		/// <summary>
		/// Create a new dictionary
		/// </summary>
		/// <param name="document">The document to create dictionary.</param>
		/// <returns>The new instance of DraneZo.DataEditor.CosPdfDictionary class.</returns>
		public static CosPdfDictionary CreateEmptyDictionary(Document document)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			CosPdfDictionary cosPdfDictionary = new CosPdfDictionary(document.coreDocument.GetNodeInfo());

			return cosPdfDictionary;
		}

		/// <inheritdoc />
		public bool ContainsKey(string key)
		{
			if (string.IsNullOrEmpty(key))
			{

				return false;
			}

			return this.Keys.Contains(key);
		}

		/// <summary>
		/// Removes the element with the specified key from the <see cref="P:System.Collections.Generic.IDictionary`2.Keys" />.
		/// </summary>
		/// <param name="key">The key for remove element.</param>
		/// <returns>true if the element is successfully removed; otherwise, false. This method also returns false if <paramref name="key" /> was not found in the original dictionary</returns>
		public bool Remove(string key)
		{
			// Only keys listed by Keys can be removed; a key that IsKeyVisible rejects, or a null
			// key, returns false and stays in place.
			if (!this.Keys.Contains(key))
			{

				return false;
			}
			this.dictionary.Remove(key);

			return true;
		}

		/// <inheritdoc />
		public bool TryGetValue(string key, out DraneZo.DataEditor.ICosPdfPrimitive value)
		{
			if (string.IsNullOrEmpty(key))
			{
				value = null;

				return false;
			}
			// As in IsKeyVisible, the entry is resolved through ObjectResolver.Resolve.
			IPdfObject pdfObject = ObjectResolver.Resolve(this.dictionary[key]);
			if (pdfObject == null)
			{
				value = null;

				return false;
			}
			// The checks run in this order and the first non-null accessor decides the type. An
			// object with a non-null GetStream() is never returned as a dictionary, and anything
			// else yields false.
			if (pdfObject.GetFilter() != null)
			{
				value = new CosPdfNumber(pdfObject.GetFilter().GetPrecise());

				return true;
			}
			if (pdfObject.GetString() != null)
			{
				IBookmarkItem stringItem = pdfObject.GetString();
				value = new CosPdfString(stringItem.RawValue(), stringItem.IsHex());

				return true;
			}
			if (pdfObject.GetItems() != null)
			{
				value = new CosPdfName(pdfObject.GetItems().GetName());

				return true;
			}
			if (pdfObject.GetAction() != null)
			{
				value = new CosPdfBoolean(pdfObject.GetAction().GetValue());

				return true;
			}
			if (pdfObject.GetParent() != null && pdfObject.GetStream() == null)
			{
				value = new CosPdfDictionary(pdfObject.GetParent());

				return true;
			}
			value = null;

			return false;
		}

		/// <inheritdoc />
		public void Add(string key, DraneZo.DataEditor.ICosPdfPrimitive value)
		{
			// The cast throws InvalidCastException for an ICosPdfPrimitive not derived from
			// CosPdfPrimitive, and a null value throws NullReferenceException.
			this.dictionary.SetItem(key, ((CosPdfPrimitive)value).ToPdfObject(this.document));
		}

		/// <inheritdoc />
		public void Add(KeyValuePair<string, DraneZo.DataEditor.ICosPdfPrimitive> item)
		{
			this.Add(item.Key, item.Value);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		public void Clear()
		{
			// Iterates the snapshot from Keys, so removing entries inside the loop does not break
			// the enumerator. Each Remove rebuilds Keys, so clearing n keys costs about n squared
			// lookups.
			foreach (string key in this.Keys)
			{
				this.Remove(key);
			}
		}

		/// <inheritdoc />
		public bool Contains(KeyValuePair<string, DraneZo.DataEditor.ICosPdfPrimitive> item)
		{
			DraneZo.DataEditor.ICosPdfPrimitive cosPdfPrimitive;
			if (!this.TryGetValue(item.Key, out cosPdfPrimitive))
			{

				return false;
			}

			return cosPdfPrimitive.Equals(item.Value);
		}

		/// <summary>
		/// Copies the elements to an array, starting at the specified array index.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from collection. The array must have zero-based indexing.</param><param name="arrayIndex">The zero-based index in array at which copying begins.</param><exception cref="T:System.ArgumentNullException"><paramref name="array" /> is null.</exception><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="arrayIndex" /> is less than 0.</exception><exception cref="T:System.ArgumentException"><paramref name="arrayIndex" /> is greater than the length of <paramref name="array" />.-or-The number of elements in the source <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> is greater than the available space from <paramref name="arrayIndex" /> to the end of the destination array.</exception>
		public void CopyTo(KeyValuePair<string, DraneZo.DataEditor.ICosPdfPrimitive>[] array, int arrayIndex)
		{
			if (array == null)
			{
				throw new ArgumentNullException("array");
			}
			// arrayIndex may equal array.Length when there is nothing to copy.
			if (arrayIndex < 0 || arrayIndex > array.Length)
			{
				throw new ArgumentOutOfRangeException("arrayIndex");
			}
			System.Collections.Generic.ICollection<string> keys = this.Keys;
			if (keys.Count > array.Length - arrayIndex)
			{
				throw new ArgumentException("The source CosPdfDictionary is greater than the available space from arrayIndex to the end of the destination array.");
			}
			int num = 0;
			foreach (string key in keys)
			{
				DraneZo.DataEditor.ICosPdfPrimitive value;
				if (this.TryGetValue(key, out value))
				{
					array[arrayIndex + num] = new KeyValuePair<string, DraneZo.DataEditor.ICosPdfPrimitive>(key, value);
				}
				// The index advances even when TryGetValue fails, so each key keeps its position
				// in Keys order and its slot is left untouched.
				num++;
			}
		}

		/// <inheritdoc />
		public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			// A null value never matches, so nothing is removed.
			if (string.IsNullOrEmpty(item.Key) || item.Value == null)
			{

				return false;
			}
			ICosPdfPrimitive cosPdfPrimitive;
			if (!this.TryGetValue(item.Key, out cosPdfPrimitive))
			{

				return false;
			}
			if (!cosPdfPrimitive.Equals(item.Value))
			{

				return false;
			}
			this.dictionary.Remove(item.Key);

			return true;
		}

		/// <inheritdoc />
		public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
		{
			// Built into a list first, so the dictionary can be edited while the caller
			// enumerates.
			List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
			foreach (string key in this.AllKeys)
			{
				DraneZo.DataEditor.ICosPdfPrimitive value;
				if (!this.TryGetValue(key, out value))
				{

					continue;
				}
				list.Add(new KeyValuePair<string, DraneZo.DataEditor.ICosPdfPrimitive>(key, value));
			}
			System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string, DraneZo.DataEditor.ICosPdfPrimitive>> enumerator = list.GetEnumerator();

			return enumerator;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> enumerator = this.GetEnumerator();

			return enumerator;
		}

		private void Initialize(INodeInfo document, IDictionaryNode dict)
		{
			this.document = document;
			this.dictionary = dict;
		}

		private bool IsKeyVisible(string key)
		{
			// A key is visible when its resolved object exists and any one of the five flags is
			// set.
			IPdfObject pdfObject = ObjectResolver.Resolve(this.dictionary[key]);
			if (pdfObject == null)
			{

				return false;
			}

			// A dictionary that TryGetValue turns down (GetStream set) is not listed either.
			if (pdfObject.GetParent() != null && pdfObject.GetStream() != null)
			{
				return false;
			}

			return pdfObject.IsDefault() || pdfObject.IsExpanded() || pdfObject.IsHidden() || pdfObject.IsTransparent() || pdfObject.IsLocked();
		}

		internal override IPdfObject ToPdfObject(INodeInfo document)
		{
			// Builds the PDF object from this wrapper's own node; the document argument is not
			// used.
			ContentStream obj = new ContentStream(this.dictionary);

			return obj;
		}

		/// <summary>
		/// Returns this instance.
		/// </summary>
		/// <returns>This instance.</returns>
		public override CosPdfDictionary ToCosPdfDictionary()
		{

			return this;
		}
	}
}
