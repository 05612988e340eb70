/*
 * Exposes a PDF document's XMP metadata as a string-keyed dictionary of XmpValue entries. Each
 * member calls AssertDocument to check that a document is bound, then forwards to
 * Document.Metadata. Overloads that take DefaultMetadataProperties turn the enum into a key
 * through ConvertDefaultMetadataPropertyToString, and the ones that write register the "xmp"
 * prefix first. A namespace is registered only when its prefix is still unknown, so an existing
 * mapping is kept. GetXmpMetadata reads the raw metadata stream, either whole or reduced to the
 * elements with a given tag name.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo.Facades
{
	public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>, IEnumerable<KeyValuePair<string, XmpValue>>, System.Collections.IEnumerable
	{
		/// <summary>
		/// The first registration of a prefix wins: if the prefix already maps to a URI, this does
		/// nothing, even when namespaceURI differs.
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
		/// Follows the same first-registration-wins rule as the public overload, and also passes a
		/// schema description through to the metadata.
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
			// Makes sure the "xmp" prefix resolves before an "xmp:..." key is stored; once the
			// prefix is registered, this does nothing.
			RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
			Document.Metadata.Add(ConvertDefaultMetadataPropertyToString(key), value);
		}

		/// <summary>
		/// Both namespace arguments are checked before AssertDocument, so an empty prefix or URI
		/// throws ArgumentNullException even when no document is bound.
		/// </summary>
		public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
		{
			if (string.IsNullOrEmpty(namespacePrefix))
			{
				throw new ArgumentNullException("namespacePrefix");
			}
			if (string.IsNullOrEmpty(namespaceUri))
			{
				throw new ArgumentNullException("namespaceUri");
			}
			AssertDocument();
			RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
			// The extension object is stored with the bare prefix as its key, after its namespace
			// has been registered.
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
			Document.Metadata.Remove(ConvertDefaultMetadataPropertyToString(key));
		}

		public void Add(string key, XmpValue value)
		{
			AssertDocument();
			Document.Metadata.Add(key, value);
		}

		public void Add(string key, object value)
		{
			AssertDocument();
			// Wraps any object in a new XmpValue, so the caller does not have to build one.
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
			return Document.Metadata.Contains(ConvertDefaultMetadataPropertyToString(property));
		}

		public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
		{
			AssertDocument();
			return Document.Metadata.GetEnumerator();
		}

		public ICollection<string> Keys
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

		public ICollection<XmpValue> Values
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
		/// These flags are constants and do not consult Document.Metadata.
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
		/// SyncRoot is the facade itself, not the underlying metadata collection.
		/// </summary>
		public object SyncRoot => this;

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			AssertDocument();
			return Document.Metadata.GetEnumerator();
		}

		/// <summary>
		/// Only the setter registers the "xmp" prefix before writing; the getter passes the
		/// converted key straight to Document.Metadata.
		/// </summary>
		public XmpValue this[DefaultMetadataProperties key]
		{
			get
			{
				return Document.Metadata[ConvertDefaultMetadataPropertyToString(key)];
			}
			set
			{
				RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
				Document.Metadata[ConvertDefaultMetadataPropertyToString(key)] = value;
			}
		}

		/// <summary>
		/// Maps each listed property to its "xmp:" qualified name, so CreateDate becomes
		/// "xmp:CreateDate"; any other enum value falls back to its bare ToString name, with no
		/// prefix.
		/// </summary>
		private string ConvertDefaultMetadataPropertyToString(DefaultMetadataProperties enumItem)
		{
			string result = string.Empty;
			switch (enumItem)
			{
			case DefaultMetadataProperties.Advisory:
				result = "xmp:Advisory";
				break;
			case DefaultMetadataProperties.BaseURL:
				result = "xmp:BaseURL";
				break;
			case DefaultMetadataProperties.CreateDate:
				result = "xmp:CreateDate";
				break;
			case DefaultMetadataProperties.CreatorTool:
				result = "xmp:CreatorTool";
				break;
			case DefaultMetadataProperties.Identifier:
				result = "xmp:Identifier";
				break;
			case DefaultMetadataProperties.MetadataDate:
				result = "xmp:MetadataDate";
				break;
			case DefaultMetadataProperties.ModifyDate:
				result = "xmp:ModifyDate";
				break;
			case DefaultMetadataProperties.Nickname:
				result = "xmp:Nickname";
				break;
			case DefaultMetadataProperties.Thumbnails:
				result = "xmp:Thumbnails";
				break;
			default:
				result = enumItem.ToString();
				break;
			}
			return result;
		}

		/// <summary>
		/// Copies the whole metadata stream into memory chunk by chunk; when Document.hdao()
		/// returns null, the result is an empty array, not null.
		/// </summary>
		public byte[] GetXmpMetadata()
		{
			AssertDocument();
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (IStreamPackage streamPackage = this.Document.hdao())
				{
					if (streamPackage != null)
					{
						Stream stream = streamPackage.GetStream();
						byte[] array = new byte[65336];
						int count = 0;
						// Read returns 0 at the end of the stream, which ends the loop; each write
						// copies only the count actually read into the buffer.
						while ((count = stream.Read(array, 0, array.Length)) > 0)
						{
							memoryStream.Write(array, 0, count);
						}
					}
				}
				// The bytes are already in memoryStream, so ToArray still works after the stream
				// package has been disposed.
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Parses the metadata into an XmpDocument and writes out every element whose tag name
		/// equals name, in document order, as ASCII-encoded XML. When there is no metadata stream
		/// or no element matches, the result is an empty array.
		/// </summary>
		public byte[] GetXmpMetadata(string name)
		{
			AssertDocument();
			using (IStreamPackage streamPackage = this.Document.hdao())
			{
				if (streamPackage == null)
				{
					return new byte[0];
				}
				XmpDocument xmpDocument = new XmpDocument();
				xmpDocument.Load(streamPackage.GetStream());
				XmlNodeList elementsByTagName = xmpDocument.GetElementsByTagName(name);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					XmlWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
					for (int i = 0; i < elementsByTagName.Count; i++)
					{
						elementsByTagName.Item(i).WriteTo(xmlWriter);
					}
					// Closing the writer flushes its buffered output into memoryStream before
					// ToArray reads it; ToArray still works on the closed MemoryStream.
					xmlWriter.Close();
					return memoryStream.ToArray();
				}
			}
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
