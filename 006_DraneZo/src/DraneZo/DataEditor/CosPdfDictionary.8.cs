using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a PDF dictionary.
	/// </summary>
	public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>
	{
		/// <summary>
		/// Backing store that every read, write and removal goes through.
		/// </summary>
		private IMutableDictionary _dictionary;

		/// <summary>
		/// Document node handed to each value's ToNativeObject when it is stored, so new values are
		/// built against the owning document.
		/// </summary>
		private IDocumentNode _idGenerator;

		internal CosPdfDictionary(IDocumentNode idGenerator)
		{
			_idGenerator = idGenerator;
			// Starts from a new, empty PdfDictionary bound to the given node.
			_dictionary = new PdfDictionary(idGenerator);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />  class.
		/// </summary>
		/// <param name="resources"><see cref="T:DraneZo.Resources" /></param>
		public CosPdfDictionary(Resources resources)
		{
			if (resources == null)
			{
				throw new ArgumentNullException("resources");
			}
			// The resources dictionary fills both roles, as the id generator and as the backing
			// store.
			Initialize(resources.GetResourcesDictionary(), resources.GetResourcesDictionary());
		}

		internal CosPdfDictionary(IMutableDictionary dictionary)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException("dictionary");
			}
			// The same object serves as both the id generator and the backing store.
			Initialize(dictionary, dictionary);
		}

		/// <summary>
		/// Creates Empty Dictionary.
		/// </summary>
		/// <param name="page"><see cref="T:DraneZo.Page" /></param>
		/// <returns>Empty Dictionary.</returns>
		public static CosPdfDictionary CreateEmptyDictionary(Page page)
		{
			if (page == null)
			{
				throw new ArgumentNullException("page");
			}
			// The new dictionary is bound to the page's CmsComponent rather than to the whole
			// document.
			return new CosPdfDictionary(page.CmsComponent);
		}

		/// <summary>
		/// Creates Empty Dictionary.
		/// </summary>
		/// <param name="document"><see cref="T:DraneZo.Document" /></param>
		/// <returns>Empty Dictionary.</returns>
		public static CosPdfDictionary CreateEmptyDictionary(Document document)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			return new CosPdfDictionary(document.InternalStructure.GetDocumentNode());
		}

		/// <summary>
		/// Gets a collection containing all the keys in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />. This collection includes keys from nested dictionaries.
		/// </summary>
		public ICollection<string> AllKeys => _dictionary.GetKeys();

		/// <summary>
		/// Gets a collection containing all the keys in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />. This collection includes only keys of current dictionary.
		/// </summary>
		public ICollection<string> Keys
		{
			get
			{
				// Keeps only the keys that pass IsKeyOfCurrentDictionary, so this can be a subset
				// of AllKeys. Count, ContainsKey, Remove(string), Clear and CopyTo all use this
				// subset.
				IEnumerable<string> enumerable = _dictionary.GetKeys();
				List<string> list = new List<string>();
				foreach (string item in enumerable)
				{
					if (IsKeyOfCurrentDictionary(item))
					{
						list.Add(item);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// Gets a collection containing all of the values in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		public ICollection<ICosPdfPrimitive> Values
		{
			get
			{
				// Walks AllKeys, not Keys, and skips any key whose value TryGetValue cannot
				// convert.
				IEnumerable<string> enumerable = AllKeys;
				List<ICosPdfPrimitive> list = new List<ICosPdfPrimitive>();
				foreach (string item in enumerable)
				{
					if (TryGetValue(item, out var value))
					{
						list.Add(value);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// Gets the number of key/value pairs contained in the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		public int Count => Keys.Count;

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> is read-only.
		/// </summary>
		public bool IsReadOnly => false;

		/// <summary>
		/// Gets or sets the <see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" /> with the specified key.
		/// </summary>
		/// <param name="key">Key</param>
		public ICosPdfPrimitive this[string key]
		{
			get
			{
				if (string.IsNullOrEmpty(key))
				{
					// An empty key is rejected here too, with the same exception as null.
					throw new ArgumentNullException("key");
				}
				if (!TryGetValue(key, out var value))
				{
					throw new KeyNotFoundException("Required key not found.");
				}
				return value;
			}
			set
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException("key");
				}
				// Delegates to Add, so setting and adding go through the same path.
				Add(key, value);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" /> contains the key.
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>True if the key exists in the dictionary; otherwise, False.</returns>
		public bool ContainsKey(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				// Null or empty keys return false instead of throwing.
				return false;
			}
			// A key found only in AllKeys gives false here, even if TryGetValue can still read it.
			return Keys.Contains(key);
		}

		/// <summary>
		/// Removes the value with the specified key from the <see cref="T:DraneZo.DataEditor.CosPdfDictionary" />.
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>True if the key exists in the dictionary; otherwise, False.</returns>
		public bool Remove(string key)
		{
			// Only keys in Keys are removed. A null key returns false because the list holds no
			// null.
			if (Keys.Contains(key))
			{
				_dictionary.Remove(key);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the value associated with the specified key.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value</param>
		/// <returns>True if the dictionary contains an element with the specified key; otherwise, false.</returns>
		public bool TryGetValue(string key, out ICosPdfPrimitive value)
		{
			if (string.IsNullOrEmpty(key))
			{
				value = null;
				return false;
			}
			// The checks below run in a fixed order and the first non-null accessor decides the
			// value's type.
			IPdfNode node = NativeObjectResolver.Resolve(_dictionary[key]);
			if (node == null)
			{
				value = null;
				return false;
			}
			if (node.GetOptions() != null)
			{
				double value2 = node.GetOptions().GetValue();
				value = new CosPdfNumber(value2);
				return true;
			}
			if (node.GetFilter() != null)
			{
				ITextSource textSource = node.GetFilter();
				value = new CosPdfString(textSource.GetValue(), textSource.IsHexadecimal());
				return true;
			}
			if (node.GetAnnotations() != null)
			{
				value = new CosPdfName(node.GetAnnotations().GetName());
				return true;
			}
			if (node.GetCollection() != null)
			{
				value = new CosPdfBoolean(node.GetCollection().GetValue());
				return true;
			}
			// A root node becomes a dictionary only when GetResources is null. Otherwise it falls
			// through to not found.
			if (node.GetRoot() != null && node.GetResources() == null)
			{
				value = new CosPdfDictionary(node.GetRoot());
				return true;
			}
			// Any other kind of node is reported as missing.
			value = null;
			return false;
		}

		/// <summary>
		/// Adds an key/value pair to the dictionary.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value</param>
		public void Add(string key, ICosPdfPrimitive value)
		{
			// The value must derive from CosPdfPrimitive or the cast throws. A null value throws
			// when ToNativeObject is called.
			_dictionary.Set(key, ((CosPdfPrimitive)value).ToNativeObject(_idGenerator));
		}

		/// <summary>
		/// Adds an item to the dictionary.
		/// </summary>
		/// <param name="item">The <see cref="T:System.Collections.Generic.KeyValuePair`2" /> structure representing the key and value to add to the dictionary.</param>
		public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			Add(item.Key, item.Value);
		}

		/// <summary>
		/// Removes all keys from the dictionary.
		/// </summary>
		public void Clear()
		{
			// Keys returns a new list, so removing entries inside this loop does not break the
			// enumeration. Keys outside Keys stay in place.
			foreach (string item in Keys)
			{
				Remove(item);
			}
		}

		/// <summary>
		/// Determines whether the dictionary contains a specified key and value.
		/// </summary>
		/// <param name="item">The key of key/value pair to locate.</param>
		/// <returns>True is found in the dictionary; otherwise, False.</returns>
		public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			if (!TryGetValue(item.Key, out var value))
			{
				return false;
			}
			// Values are rebuilt on each lookup, so this match relies on the value type's Equals
			// override.
			return value.Equals(item.Value);
		}

		/// <summary>
		/// Copies the elements of the dictionary to an array, starting at a particular array index.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from the dictionary.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array" /> at which copying begins.</param>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="array" /> is null.</exception>
		/// <exception cref="T:System.ArgumentOutOfRangeException"><paramref name="arrayIndex" /> is &lt;0 or &gt;=array.Length.</exception>
		/// <exception cref="T:System.ArgumentException">The number of elements in the dictionary is greater than the available space from <paramref name="arrayIndex" /> to the end of the destination array.</exception>
		public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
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
			ICollection<string> collection = Keys;
			// Example: 3 keys, array length 5, index 3 leaves 2 slots, so this throws.
			if (collection.Count > array.Length - arrayIndex)
			{
				throw new ArgumentException("Exception message");
			}
			int num = 0;
			foreach (string item in collection)
			{
				if (TryGetValue(item, out var value))
				{
					array[arrayIndex + num] = new KeyValuePair<string, ICosPdfPrimitive>(item, value);
				}
				// The index moves on even when conversion fails, and that slot keeps its old
				// contents.
				num++;
			}
		}

		/// <summary>
		/// Removes the key/value pair from the dictionary.
		/// </summary>
		/// <param name="item"><see cref="T:DraneZo.DataEditor.ICosPdfPrimitive" /></param>
		/// <returns>True if the key/value pair is removed; otherwise, false.</returns>
		public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			// A null or empty key, or a null value, returns false without a lookup.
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
			// Unlike Remove(string), this does not check Keys. Any key that TryGetValue resolves
			// can be removed.
			_dictionary.Remove(item.Key);
			return true;
		}

		/// <summary>
		/// Returns an enumerator that iterates through the dictionary.
		/// </summary>
		/// <returns>Enumerator.</returns>
		public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
		{
			// Builds a snapshot list first, so changing the dictionary while enumerating does not
			// throw.
			IEnumerable<string> enumerable = AllKeys;
			List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
			foreach (string item in enumerable)
			{
				if (TryGetValue(item, out var value))
				{
					list.Add(new KeyValuePair<string, ICosPdfPrimitive>(item, value));
				}
			}
			return list.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void Initialize(IDocumentNode idGenerator, IMutableDictionary dictionary)
		{
			_idGenerator = idGenerator;
			_dictionary = dictionary;
		}

		private bool IsKeyOfCurrentDictionary(string key)
		{
			// The node is resolved before its kind is checked. Only these five kinds count as keys
			// of this dictionary.
			IPdfNode node = NativeObjectResolver.Resolve(_dictionary[key]);
			if (node == null)
			{
				return false;
			}

			// A dictionary that TryGetValue turns down (GetResources set) is not listed either.
			if (node.GetRoot() != null && node.GetResources() != null)
			{
				return false;
			}
			return node.IsNumeric() || node.IsText() || node.IsLocked() || node.IsFixed() || node.IsSelected();
		}

		internal override IPdfNode ToNativeObject(IDocumentNode idGenerator)
		{
			// Wraps the existing backing store in a new PdfDictionary and takes no part from
			// idGenerator.
			return new PdfDictionary(_dictionary);
		}

		public override CosPdfDictionary ToCosPdfDictionary()
		{
			return this;
		}
	}
}
