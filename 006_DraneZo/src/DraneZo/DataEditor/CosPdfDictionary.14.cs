/*
 * Presents an engine dictionary node as a string-keyed IDictionary of ICosPdfPrimitive values.
 * Reads resolve the stored node, and TryGetValue turns it into a new number, string, name, boolean
 * or nested dictionary wrapper. Writes go the other way: ToNativeObject converts the value using
 * the owner node. There are two key views. AllKeys is the raw key set, while Keys, Count,
 * ContainsKey, Remove(string) and Clear see only the entries IsSupportedEntry accepts. Values and
 * enumeration start from AllKeys and keep whatever TryGetValue can convert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace DraneZo.DataEditor
{
	public class CosPdfDictionary : CosPdfPrimitive, IDictionary<string, ICosPdfPrimitive>, ICollection<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable<KeyValuePair<string, ICosPdfPrimitive>>, IEnumerable
	{
		/// <summary>
		/// Entry store that every read and write goes through.
		/// </summary>
		private IDomCollection collection;

		/// <summary>
		/// Node passed to ToNativeObject when Add converts a value; each constructor sets it
		/// together with collection.
		/// </summary>
		private IExtendedNode owner;

		/// <summary>
		/// Stores entries in a new CosDictionaryObject built over node, and also uses node as the
		/// owner.
		/// </summary>
		internal CosPdfDictionary(IExtendedNode node)
		{
			owner = node;
			collection = new CosDictionaryObject(node);
		}

		public CosPdfDictionary(Resources resources)
		{
			if (resources == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-701849420));
			}
			// The same dictionary object serves as both owner and entry store.
			Initialize(resources.GetDictionaryObject(), resources.GetDictionaryObject());
		}

		internal CosPdfDictionary(IDomCollection dictionary)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-701849457));
			}
			Initialize(dictionary, dictionary);
		}

		public static CosPdfDictionary CreateEmptyDictionary(Page page)
		{
			if (page == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-701849470));
			}
			// Uses the page dictionary node as the owner and as the base of a new entry store.
			return new CosPdfDictionary((IExtendedNode)page.PageDictionary);
		}

		public static CosPdfDictionary CreateEmptyDictionary(Document document)
		{
			if (document == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-701849451));
			}
			return new CosPdfDictionary((IExtendedNode)document.EngineDocument.CreateDictionary());
		}

		public ICollection<string> AllKeys
		{
			get
			{
				return collection.Keys();
			}
		}

		/// <summary>
		/// Built fresh on each call, so callers may remove entries while looping over it; entries
		/// that IsSupportedEntry rejects are left out, so this can be smaller than AllKeys.
		/// </summary>
		public ICollection<string> Keys
		{
			get
			{
				List<string> list = new List<string>();
				foreach (string item in collection.Keys())
				{
					if (IsSupportedEntry(item))
					{
						list.Add(item);
					}
				}
				return list;
			}
		}

		public ICollection<ICosPdfPrimitive> Values
		{
			get
			{
				List<ICosPdfPrimitive> list = new List<ICosPdfPrimitive>();
				foreach (string allKey in AllKeys)
				{
					if (TryGetValue(allKey, out var value))
					{
						list.Add(value);
					}
				}
				return list;
			}
		}

		/// <summary>
		/// Counts only the filtered Keys, not AllKeys.
		/// </summary>
		public int Count => Keys.Count;

		public bool IsReadOnly => false;

		public ICosPdfPrimitive this[string key]
		{
			get
			{
				// An empty key is treated like null here, and a key with no convertible value
				// throws KeyNotFoundException.
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException(StringTable.GetString(-701849496));
				}
				if (!TryGetValue(key, out var value))
				{
					throw new KeyNotFoundException(StringTable.GetString(-702050823));
				}
				return value;
			}
			set
			{
				if (string.IsNullOrEmpty(key))
				{
					throw new ArgumentNullException(StringTable.GetString(-701849501));
				}
				// Setting goes through Add, so a value that is not a CosPdfPrimitive fails the
				// cast there.
				Add(key, value);
			}
		}

		public bool ContainsKey(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				return false;
			}
			// A key whose entry IsSupportedEntry rejects gives false even when it appears in
			// AllKeys.
			return Keys.Contains(key);
		}

		public bool Remove(string key)
		{
			// Only keys in the filtered view are removed; any other key is left in place and false
			// is returned.
			if (Keys.Contains(key))
			{
				collection.Remove(key);
				return true;
			}
			return false;
		}

		public bool TryGetValue(string key, out ICosPdfPrimitive value)
		{
			if (string.IsNullOrEmpty(key))
			{
				value = null;
				return false;
			}
			// Resolve yields the node behind the entry; null means nothing usable is stored under
			// key.
			IDomNode node = CosObjectHelper.Resolve(collection[key]);
			if (node == null)
			{
				value = null;
				return false;
			}
			// The checks run in a fixed order and the first non-null accessor decides the type, so
			// a node that has both Next and Children comes back as a number.
			if (node.Next() != null)
			{
				value = new CosPdfNumber(node.Next().GetValue());
				return true;
			}
			if (node.Children() != null)
			{
				ITextSpan span = node.Children();
				value = new CosPdfString(span.GetValue(), span.IsHexadecimal());
				return true;
			}
			if (node.Styles() != null)
			{
				value = new CosPdfName(node.Styles().GetName());
				return true;
			}
			if (node.Links() != null)
			{
				value = new CosPdfBoolean(node.Links().GetValue());
				return true;
			}
			// A dictionary node with Attributes set is not converted and falls through to false.
			if (node.Classes() != null && node.Attributes() == null)
			{
				value = new CosPdfDictionary(node.Classes());
				return true;
			}
			value = null;
			return false;
		}

		public void Add(string key, ICosPdfPrimitive value)
		{
			// The cast throws InvalidCastException for an ICosPdfPrimitive that does not derive
			// from CosPdfPrimitive, and a null value throws NullReferenceException.
			collection.Put(key, ((CosPdfPrimitive)value).ToNativeObject(owner));
		}

		public void Add(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			Add(item.Key, item.Value);
		}

		public void Clear()
		{
			// Keys returns a new list, so removing entries while looping is allowed; entries
			// outside that filter stay.
			foreach (string key in Keys)
			{
				Remove(key);
			}
		}

		public bool Contains(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			if (!TryGetValue(item.Key, out var value))
			{
				return false;
			}
			// Equality follows the Equals override of the stored value's type.
			return value.Equals(item.Value);
		}

		public void CopyTo(KeyValuePair<string, ICosPdfPrimitive>[] array, int arrayIndex)
		{
			if (array == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-701849482));
			}
			// arrayIndex may equal array.Length when there is nothing to copy.
			if (arrayIndex < 0 || arrayIndex > array.Length)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-701849527));
			}
			ICollection<string> keys = Keys;
			// Space is checked against the filtered Keys count: with an array length of 5 and
			// arrayIndex 3, two keys fit and three throw.
			if (keys.Count > array.Length - arrayIndex)
			{
				throw new ArgumentException(StringTable.GetString(-701849508));
			}
			int offset = 0;
			foreach (string item in keys)
			{
				if (TryGetValue(item, out var value))
				{
					array[arrayIndex + offset] = new KeyValuePair<string, ICosPdfPrimitive>(item, value);
				}
				// offset advances even when no value is produced, so that slot keeps its earlier
				// content.
				offset++;
			}
		}

		public bool Remove(KeyValuePair<string, ICosPdfPrimitive> item)
		{
			// Unlike Remove(string), this path does not consult the Keys filter; it only removes
			// when the stored value equals item.Value.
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
			collection.Remove(item.Key);
			return true;
		}

		public IEnumerator<KeyValuePair<string, ICosPdfPrimitive>> GetEnumerator()
		{
			// Pairs are collected up front, so changing the dictionary while enumerating does not
			// affect the loop.
			List<KeyValuePair<string, ICosPdfPrimitive>> list = new List<KeyValuePair<string, ICosPdfPrimitive>>();
			foreach (string allKey in AllKeys)
			{
				if (TryGetValue(allKey, out var value))
				{
					list.Add(new KeyValuePair<string, ICosPdfPrimitive>(allKey, value));
				}
			}
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void Initialize(IExtendedNode node, IDomCollection dictionary)
		{
			owner = node;
			collection = dictionary;
		}

		private bool IsSupportedEntry(string key)
		{
			IDomNode node = CosObjectHelper.Resolve(collection[key]);
			if (node == null)
			{
				return false;
			}

			// A dictionary that TryGetValue turns down (Attributes set) is not listed either.
			if (node.Classes() != null && node.Attributes() != null)
			{
				return false;
			}
			// An entry is accepted when at least one of the five flags is set and rejected only
			// when all of them are clear.
			if (!node.IsNamespace() && !node.IsReadOnly() && !node.IsText() && !node.IsHidden())
			{
				return node.IsComment();
			}
			return true;
		}

		internal override IDomNode ToNativeObject(IExtendedNode node)
		{
			// Wraps the existing entry store rather than copying its entries; the node argument is
			// not used.
			return new CosDictionaryObject(collection);
		}

		public override CosPdfDictionary ToCosPdfDictionary()
		{
			return this;
		}
	}
}
