/*
 * Exposes a PDF document's XMP metadata as a string-keyed dictionary of XmpValue. Almost every
 * member calls AssertDocument and then forwards to Document.Metadata. Overloads keyed by
 * DefaultMetadataProperties turn the enum into an "xmp:"-qualified key through GetPropertyString,
 * and the enum-keyed Add and indexer setter first make sure the "pdf" prefix is registered. The
 * namespace helpers register a prefix only while it has no URI, so they never replace an existing
 * mapping. The two GetXmpMetadata overloads read the raw metadata stream from the writer returned
 * by Document.GetCatalogOutlines, returning it either whole or filtered to elements with a given
 * tag name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo;

namespace DraneZo.Facades
{
	public sealed class PdfXmpMetadata : SaveableFacade, global::System.Collections.Generic.IDictionary<string, XmpValue>, global::System.Collections.Generic.ICollection<KeyValuePair<string, XmpValue>>, global::System.Collections.Generic.IEnumerable<KeyValuePair<string, XmpValue>>, global::System.Collections.IEnumerable
	{
		/// <summary>
		/// Registers the prefix only when GetNamespaceUriByPrefix returns null. A second call with
		/// the same prefix and a different URI is silently ignored and does not throw.
		/// </summary>
		public void RegisterNamespaceURI(string prefix, string namespaceURI)
		{
			AssertDocument();
			if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
			{
				Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
			}
		}

		/// <summary>
		/// Same check-then-register rule, but it also passes a schema description. Only the
		/// extension-object Add uses this overload.
		/// </summary>
		private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
		{
			AssertDocument();
			if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
			{
				Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
			}
		}

		public string GetNamespaceURIByPrefix(string prefix)
		{
			AssertDocument();
			return Document.Metadata.GetNamespaceUriByPrefix(prefix);
		}

		public string GetPrefixByNamespaceURI(string namespaceURI)
		{
			AssertDocument();
			return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
		}

		public void Add(DefaultMetadataProperties key, XmpValue value)
		{
			AssertDocument();
			// Registers the pdf prefix before the value is stored. If the prefix is already
			// mapped, this call does nothing.
			RegisterNamespaceURI("pdf", "http://ns.adobe.com/pdf/1.3/");
			Document.Metadata.Add(GetPropertyString(key), value);
		}

		public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
		{
			// Both argument checks run before AssertDocument, so an empty prefix or URI throws
			// even when no document is bound. An empty string counts the same as null.
			if (string.IsNullOrEmpty(namespacePrefix))
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844302787));
			}
			if (string.IsNullOrEmpty(namespaceUri))
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844302654));
			}
			AssertDocument();
			RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
			// The extension object is stored under the bare namespace prefix as its key, after the
			// namespace and its description have been registered.
			Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
		}

		public void Clear()
		{
			AssertDocument();
			Document.Metadata.Clear();
		}

		public void Remove(DefaultMetadataProperties key)
		{
			AssertDocument();
			Document.Metadata.Remove(GetPropertyString(key));
		}

		public void Add(string key, XmpValue value)
		{
			AssertDocument();
			Document.Metadata.Add(key, value);
		}

		public void Add(string key, object value)
		{
			AssertDocument();
			// Wraps any plain object in a new XmpValue, so callers can pass raw values without
			// building one.
			Document.Metadata.Add(key, new XmpValue(value));
		}

		public bool Contains(string key)
		{
			AssertDocument();
			return Document.Metadata.Contains(key);
		}

		public bool Contains(DefaultMetadataProperties property)
		{
			AssertDocument();
			return Document.Metadata.Contains(GetPropertyString(property));
		}

		public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
		{
			AssertDocument();
			return Document.Metadata.GetEnumerator();
		}

		public global::System.Collections.Generic.ICollection<string> Keys
		{
			get
			{
				AssertDocument();
				return Document.Metadata.Keys;
			}
		}

		public bool Remove(string key)
		{
			AssertDocument();
			return Document.Metadata.Remove(key);
		}

		public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
		{
			get
			{
				AssertDocument();
				return Document.Metadata.ExtensionFields;
			}
		}

		public global::System.Collections.Generic.ICollection<XmpValue> Values
		{
			get
			{
				AssertDocument();
				return Document.Metadata.Values;
			}
		}

		public XmpValue this[string key]
		{
			get
			{
				AssertDocument();
				return Document.Metadata[key];
			}
			set
			{
				AssertDocument();
				Document.Metadata[key] = value;
			}
		}

		/// <summary>
		/// IsFixedSize and IsReadOnly are constant and do not depend on whether a document is
		/// bound.
		/// </summary>
		public bool IsFixedSize => false;

		public bool IsReadOnly => false;

		public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
		{
			AssertDocument();
			Document.Metadata.CopyTo(array, index);
		}

		public int Count
		{
			get
			{
				AssertDocument();
				return Document.Metadata.Count;
			}
		}

		public bool IsSynchronized => false;

		/// <summary>
		/// The facade itself is the sync root. No locking happens here, which matches
		/// IsSynchronized being false.
		/// </summary>
		public object SyncRoot => this;

		IEnumerator IEnumerable.GetEnumerator()
		{
			AssertDocument();
			return Document.Metadata.GetEnumerator();
		}

		/// <summary>
		/// Enum-keyed indexer. Only the setter registers the pdf prefix, so a read neither changes
		/// the namespace table nor requires the prefix to exist.
		/// </summary>
		public XmpValue this[DefaultMetadataProperties key]
		{
			get
			{
				return Document.Metadata[GetPropertyString(key)];
			}
			set
			{
				RegisterNamespaceURI("pdf", "http://ns.adobe.com/pdf/1.3/");
				Document.Metadata[GetPropertyString(key)] = value;
			}
		}

		/// <summary>
		/// Maps known properties to qualified XMP keys, all under "xmp". Any unmapped member falls
		/// back to its bare enum name with no prefix.
		/// </summary>
		private string GetPropertyString(DefaultMetadataProperties property)
		{
			string text = string.Empty;
			switch (property)
			{
			case DefaultMetadataProperties.Advisory:
				text = "xmp:Advisory";
				break;
			case DefaultMetadataProperties.BaseURL:
				text = "xmp:BaseURL";
				break;
			case DefaultMetadataProperties.CreateDate:
				text = "xmp:CreateDate";
				break;
			case DefaultMetadataProperties.CreatorTool:
				text = "xmp:CreatorTool";
				break;
			case DefaultMetadataProperties.Identifier:
				text = "xmp:Identifier";
				break;
			case DefaultMetadataProperties.MetadataDate:
				text = "xmp:MetadataDate";
				break;
			case DefaultMetadataProperties.ModifyDate:
				text = "xmp:ModifyDate";
				break;
			case DefaultMetadataProperties.Nickname:
				text = "xmp:Nickname";
				break;
			case DefaultMetadataProperties.Thumbnails:
				text = "xmp:Thumbnails";
				break;
			default:
				text = property.ToString();
				break;
			}
			return text;
		}

		/// <summary>
		/// Copies the whole metadata entry stream into a byte array. If GetCatalogOutlines returns
		/// null, the result is an empty array.
		/// </summary>
		public byte[] GetXmpMetadata()
		{
			AssertDocument();
			using MemoryStream memoryStream = new MemoryStream();
			using (IPackageWriter packageWriter = Document.GetCatalogOutlines())
			{
				if (packageWriter != null)
				{
					Stream stream = packageWriter.OpenEntryStream();
					byte[] array = new byte[65336];
					int count;
					// Reads in buffer-sized chunks until Read returns 0, so streams longer than
					// one buffer are copied completely.
					while ((count = stream.Read(array, 0, array.Length)) > 0)
					{
						memoryStream.Write(array, 0, count);
					}
				}
			}
			return memoryStream.ToArray();
		}

		/// <summary>
		/// Parses the metadata stream as XML and writes every element whose tag name matches, in
		/// document order, one after another with no enclosing root. If nothing matches, the array
		/// is empty.
		/// </summary>
		public byte[] GetXmpMetadata(string name)
		{
			AssertDocument();
			using IPackageWriter packageWriter = Document.GetCatalogOutlines();
			if (packageWriter == null)
			{
				return new byte[0];
			}
			SafeXmlDocument xmlDocument = new SafeXmlDocument();
			xmlDocument.Load(packageWriter.OpenEntryStream());
			global::System.Xml.XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(name);
			using MemoryStream memoryStream = new MemoryStream();
			global::System.Xml.XmlTextWriter xmlTextWriter = new global::System.Xml.XmlTextWriter(memoryStream, Encoding.ASCII);
			// GetElementsByTagName also returns nested matches. If a matching element contains
			// another element with the same tag, the inner one is written twice: once inside its
			// parent and once on its own.
			for (int i = 0; i < elementsByTagName.Count; i++)
			{
				elementsByTagName.Item(i).WriteTo(xmlTextWriter);
			}
			// Closing the writer flushes its buffered output into memoryStream; without this,
			// ToArray could miss the tail. ToArray still works after the MemoryStream is closed.
			xmlTextWriter.Close();
			return memoryStream.ToArray();
		}

		public bool ContainsKey(string key)
		{
			AssertDocument();
			return Document.Metadata.ContainsKey(key);
		}

		public bool TryGetValue(string key, out XmpValue value)
		{
			AssertDocument();
			return Document.Metadata.TryGetValue(key, out value);
		}

		public void Add(KeyValuePair<string, XmpValue> item)
		{
			AssertDocument();
			Document.Metadata.Add(item);
		}

		public bool Contains(KeyValuePair<string, XmpValue> item)
		{
			AssertDocument();
			return Document.Metadata.Contains(item);
		}

		public bool Remove(KeyValuePair<string, XmpValue> item)
		{
			AssertDocument();
			return Document.Metadata.Remove(item);
		}
	}
}
