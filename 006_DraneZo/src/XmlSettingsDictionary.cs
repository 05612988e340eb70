/*
 * Presents one of several XML-backed IStyleCollection containers as an IDictionary<string,
 * DynamicValue>. Constructors load an XmlDocument, a stream, or a decoded template filled with a
 * date. CollectNodes then gathers each element marked by a particular processing instruction into
 * nodes. A blank XmlNodeContainer is added whenever none is found, so nodes is never empty after
 * construction. Every dictionary member reads or changes only currentNode, which starts at
 * nodes[0] and moves with SelectNode. Saving wraps each container in opening and closing
 * processing instructions, writing either all of them under one root or a single one with fixed
 * writer settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class XmlSettingsDictionary : IDictionary<string, DynamicValue>, ICollection<KeyValuePair<string, DynamicValue>>, IEnumerable<KeyValuePair<string, DynamicValue>>, IEnumerable
{
	/// <summary>
	/// Adapts the container's entry enumerator to key/value pairs, building a fresh pair from
	/// Describe() and GetOwnerInfo() on every read of Current.
	/// </summary>
	private sealed class XmlSettingsEnumerator : IEnumerator<KeyValuePair<string, DynamicValue>>, IDisposable, IEnumerator
	{
		private readonly IEnumerator<IEntryCollection> entries;

		private readonly IStyleCollection collection;

		public KeyValuePair<string, DynamicValue> Current
		{
			get
			{
				Address2 obj = entries.Current.GetEntry();
				return new KeyValuePair<string, DynamicValue>(obj.Describe(), obj.GetOwnerInfo());
			}
		}

		object IEnumerator.Current
		{
			get
			{
				KeyValuePair<string, DynamicValue> current = Current;
				return current;
			}
		}

		public XmlSettingsEnumerator(IStyleCollection doc)
		{
			collection = doc;
			entries = collection.GetEnumerator();
		}

		public bool MoveNext()
		{
			return entries.MoveNext();
		}

		public void Reset()
		{
			entries.Reset();
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Holds the containers in discovery order; the indexes taken by SelectNode, SaveNodeToFile and
	/// SaveNodeToStream refer to this order.
	/// </summary>
	private readonly List<IStyleCollection> nodes = new List<IStyleCollection>();

	/// <summary>
	/// Handed out by GetSyncRoot only; no member of this class locks on it.
	/// </summary>
	private readonly object syncRoot = new object();

	/// <summary>
	/// Receives every dictionary operation. Switching it with SelectNode changes which container
	/// Keys, Add, Remove and the indexer see.
	/// </summary>
	private IStyleCollection currentNode;

	public XmlSettingsDictionary()
	{
		IStyleCollection node = new XmlNodeContainer();
		nodes.Add(node);
		currentNode = nodes[0];
	}

	public XmlSettingsDictionary(XmlDocument document)
	{
		// Clearing the resolver before walking the caller's already-loaded document stops later
		// operations on it from resolving external resources through it.
		document.XmlResolver = null;
		LoadDocument(document);
	}

	public XmlSettingsDictionary(DateTime created)
	{
		SecureXmlDocument document = new SecureXmlDocument();
		// The date is converted with Convert.ToString, so its text depends on the current culture.
		document.LoadXml(string.Format(StringDecoder2.GetString(1580227800), Convert.ToString(created)));
		LoadDocument(document);
	}

	public XmlSettingsDictionary(Stream xmlStream)
	{
		LoadFromStream(xmlStream);
	}

	private void LoadFromStream(Stream xmlStream)
	{
		// Disposing the StreamReader also closes the caller's stream.
		using (StreamReader streamReader = new StreamReader(xmlStream, detectEncodingFromByteOrderMarks: true))
		{
			SecureXmlDocument document = new SecureXmlDocument();
			document.PreserveWhitespace = false;
			try
			{
				LoadWithRecovery(document, streamReader);
				foreach (XmlNode node in document.ChildNodes)
				{
					if (node.NodeType != XmlNodeType.ProcessingInstruction && node.NodeType != XmlNodeType.Whitespace)
					{
						CollectNodes(node);
					}
				}
				// When no element carried the marker, each top-level element becomes its own
				// container. A failure on one element is passed to HandleError and the loop goes
				// on.
				if (nodes.Count == 0)
				{
					foreach (XmlNode childNode in document.ChildNodes)
					{
						if (childNode.NodeType != XmlNodeType.Element)
						{
							continue;
						}
						try
						{
							nodes.Add(new XmlNodeContainer(childNode));
						}
						catch (Exception ex)
						{
							HandleError(ex);
						}
					}
				}
			}
			catch (Exception exception)
			{
				// HandleError discards the exception, so malformed input ends with whatever
				// containers were collected, or with a blank one, instead of throwing.
				HandleError(exception);
			}
		}
		if (nodes.Count == 0)
		{
			nodes.Add(new XmlNodeContainer());
		}
		currentNode = nodes[0];
	}

	/// <summary>
	/// Tries a normal load first. On XmlException it rebuilds the text with RepairXml and loads
	/// again. If the second load also fails, the original XmlException is rethrown rather than the
	/// later error. The repaired reader is disposed here, and the first reader stays with the
	/// caller's using.
	/// </summary>
	private void LoadWithRecovery(XmlDocument xmlDocument, StreamReader reader)
	{
		XmlException ex = null;
		try
		{
			xmlDocument.Load(reader);
		}
		catch (XmlException ex2)
		{
			ex = ex2;
			StreamReader streamReader = RepairXml(reader);
			reader = streamReader;
			try
			{
				try
				{
					xmlDocument.Load(reader);
				}
				catch (Exception)
				{
					throw ex;
				}
			}
			finally
			{
				reader.Dispose();
			}
		}
	}

	private StreamReader RepairXml(StreamReader reader)
	{
		// Rewinding needs a seekable stream, because Position and Length are used. The whole
		// stream is then decoded as UTF-8 whatever encoding the first reader detected.
		reader.BaseStream.Position = 0L;
		byte[] array = new byte[reader.BaseStream.Length];
		reader.BaseStream.Read(array, 0, array.Length);
		string @string = Encoding.UTF8.GetString(array);
		// Two decoded substrings are both replaced by the same third string before the text is
		// turned back into a reader.
		@string = @string.Replace(StringDecoder2.GetString(1581222942), StringDecoder2.GetString(1580706482)).Replace(StringDecoder2.GetString(1581222930), StringDecoder2.GetString(1580706482));
		StreamReader result = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(@string)), detectEncodingFromByteOrderMarks: true);
		return result;
	}

	private string BuildOuterKey()
	{
		string text = GetAttributeValue(StringDecoder2.GetString(1581222951));
		// A prefix is looked up for a decoded namespace and combined with a decoded suffix to form
		// the key. If the lookup returns null, string.Format renders it as an empty string.
		string result = string.Format(StringDecoder2.GetString(1580289442), text, StringDecoder2.GetString(1581223104));
		return result;
	}

	private string BuildInnerKey()
	{
		string text = GetAttributeValue(StringDecoder2.GetString(1581223123));
		string result = string.Format(StringDecoder2.GetString(1580289442), text, StringDecoder2.GetString(1580688911));
		return result;
	}

	/// <summary>
	/// Rewrites one string in the first map of the array under the outer key, replacing one decoded
	/// substring with another. It returns early when the outer key, the array or the inner key is
	/// missing.
	/// </summary>
	private void NormalizeLineBreaks()
	{
		string key = BuildOuterKey();
		if (!HasKeyName(key))
		{
			return;
		}
		DynamicValue value = this[key];
		DynamicValue[] array = value.GetArray();
		if (array.Length != 0)
		{
			string key2 = BuildInnerKey();
			if (array[0].GetMap().ContainsKey(key2))
			{
				DynamicValue value2 = array[0].GetMap()[key2];
				string text2 = value2.GetString().Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1581222942));
				value2 = (DynamicValue)text2;
				array[0].GetMap()[key2] = value2;
				// Assigning through the indexer removes the old entry and adds one built from
				// value. The edit therefore stays in the container after saving, not only in the
				// output.
				this[key] = value;
			}
		}
	}

	public int IndexOfCurrent()
	{
		return nodes.IndexOf(GetCurrentNode());
	}

	/// <summary>
	/// Casting the current node to IXmlNamespaceResolver2 throws InvalidCastException if the
	/// container does not implement it.
	/// </summary>
	public void SetAttribute(string key, string value)
	{
		((IXmlNamespaceResolver2)GetCurrentNode()).AddNamespace3(key, value);
	}

	internal void SetAttributeWithNamespace(string key, string value, string defaultValue)
	{
		((IXmlNamespaceResolver2)GetCurrentNode()).AddNamespace2(key, value, defaultValue);
	}

	public string GetText(string path)
	{
		return GetTextWithFlag(path, defaultIfNotExist: false);
	}

	internal string GetTextWithFlag(string path, bool defaultIfNotExist)
	{
		IStyleCollection node = GetCurrentNode();
		// Only an XmlNodeContainer honours defaultIfNotExist. Any other container falls back to
		// LookupNamespace and ignores the flag.
		string result = (node is XmlNodeContainer) ? ((XmlNodeContainer)node).GetNamespaceUri(path, defaultIfNotExist) : GetCurrentNode().LookupNamespace(path);
		return result;
	}

	public string GetAttributeValue(string contentType)
	{
		// Returns the prefix the current node maps to the given namespace string, via
		// LookupPrefix.
		return GetCurrentNode().LookupPrefix(contentType);
	}

	public XmlNamespaceManager GetNamespaceManager()
	{
		return GetCurrentNode().GetNamespaceManager();
	}

	public void SaveToFile(string path, string rootElement)
	{
		// FileMode.Create overwrites an existing file. The writer is flushed rather than disposed,
		// and the file stream is closed in finally.
		FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
		try
		{
			SaveToStream(fileStream, rootElement);
		}
		finally
		{
			fileStream.Dispose();
		}
	}

	public void SaveNodeToFile(string path, int index)
	{
		// Indexing first makes a bad index throw ArgumentOutOfRangeException before the file is
		// created or truncated.
		_ = nodes[index];
		FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
		try
		{
			SaveNodeToStream(fileStream, index);
		}
		finally
		{
			fileStream.Dispose();
		}
	}

	public void SaveToStream(Stream stream, string rootElement)
	{
		XmlWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
		xmlWriter.WriteStartElement(rootElement);
		// Writes every container, not just the current one, in list order inside rootElement.
		foreach (IStyleCollection item in nodes)
		{
			WriteNode(xmlWriter, item);
		}
		xmlWriter.WriteEndElement();
		xmlWriter.Flush();
	}

	public void SaveNodeToStream(Stream stream, int index)
	{
		IStyleCollection document = nodes[index];
		// Points currentNode at the chosen container only for NormalizeLineBreaks. The finally
		// restores the caller's selection even if normalisation throws.
		IStyleCollection selected = currentNode;
		currentNode = document;
		try
		{
			NormalizeLineBreaks();
		}
		finally
		{
			currentNode = selected;
		}
		// CheckCharacters = false lets characters that are invalid in XML be written without an
		// exception. No declaration and no UTF-8 byte order mark are emitted.
		XmlWriterSettings settings = new XmlWriterSettings
		{
			Indent = true,
			OmitXmlDeclaration = true,
			IndentChars = StringDecoder2.GetString(1581234182),
			NewLineChars = StringDecoder2.GetString(1580706464),
			Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false),
			CheckCharacters = false,
			NewLineOnAttributes = true
		};
		XmlWriter xmlWriter = XmlWriter.Create(stream, settings);
		WriteNode(xmlWriter, document);
		xmlWriter.Flush();
	}

	/// <summary>
	/// Follows the same collection steps as LoadFromStream, without the top-level fallback or error
	/// swallowing, so exceptions from CollectNodes reach the caller.
	/// </summary>
	private void LoadDocument(XmlDocument contentTypesXml)
	{
		foreach (XmlNode childNode in contentTypesXml.ChildNodes)
		{
			bool flag = childNode.NodeType != XmlNodeType.ProcessingInstruction && childNode.NodeType != XmlNodeType.Whitespace;
			if (flag)
			{
				CollectNodes(childNode);
			}
		}
		if (nodes.Count == 0)
		{
			nodes.Add(new XmlNodeContainer());
		}
		currentNode = nodes[0];
	}

	private void CollectNodes(XmlNode node)
	{
		XmlNode previousSibling = node.PreviousSibling;
		// A node counts as marked when the node just before it is a processing instruction with
		// the decoded target and TextMatcher.ContainsText finds the decoded text in its outer XML.
		if (previousSibling != null && previousSibling is XmlProcessingInstruction && ((XmlProcessingInstruction)previousSibling).Target == StringDecoder2.GetString(1581223050) && TextMatcher.ContainsText(previousSibling.OuterXml, StringDecoder2.GetString(1581223064)))
		{
			IStyleCollection found = new XmlNodeContainer(node);
			nodes.Add(found);
		}
		else
		{
			// Searches depth-first in document order. A marked child is taken whole and not
			// searched further, so marked elements nested inside it are never collected
			// separately.
			foreach (XmlNode childNode in node.ChildNodes)
			{
				previousSibling = childNode.PreviousSibling;
				if (previousSibling != null && previousSibling is XmlProcessingInstruction && ((XmlProcessingInstruction)previousSibling).Target == StringDecoder2.GetString(1581223050) && TextMatcher.ContainsText(previousSibling.OuterXml, StringDecoder2.GetString(1581223064)))
				{
					IStyleCollection found2 = new XmlNodeContainer(childNode);
					nodes.Add(found2);
				}
				else if (childNode.HasChildNodes)
				{
					CollectNodes(childNode);
				}
			}
		}
	}

	private void WriteNode(XmlWriter writer, IStyleCollection contentTypesDocument)
	{
		// This document only serves as a factory for the two processing instructions that bracket
		// the node. They use the same target that CollectNodes checks.
		SecureXmlDocument xmlDocument = new SecureXmlDocument();
		// The opening instruction's data is formatted with a U+FEFF character.
		XmlProcessingInstruction xmlProcessingInstruction = xmlDocument.CreateProcessingInstruction(StringDecoder2.GetString(1581223050), string.Format(StringDecoder2.GetString(1581223097), '\ufeff'));
		xmlProcessingInstruction.WriteTo(writer);
		XmlNode intoWriter = contentTypesDocument.GetXmlNode();
		intoWriter.WriteTo(writer);
		XmlProcessingInstruction xmlProcessingInstruction2 = xmlDocument.CreateProcessingInstruction(StringDecoder2.GetString(1581223050), StringDecoder2.GetString(1581223785));
		xmlProcessingInstruction2.WriteTo(writer);
	}

	public bool HasKeyName(string key)
	{
		if (GetCurrentNode() == null)
		{
			return false;
		}
		// Does a linear scan with ordinal string equality against each entry's Describe() text.
		foreach (IEntryCollection item in GetCurrentNode())
		{
			if (item.GetEntry().Describe() == key)
			{
				return true;
			}
		}
		return false;
	}

	public void AddValue(string key, object value)
	{
		Add(key, new DynamicValue(value));
	}

	public void Add(string key, DynamicValue value)
	{
		if (key == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581223807));
		}
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581223792));
		}
		// The key must split on ':' into exactly two parts. "a:b" passes, while "ab" and "a:b:c"
		// throw.
		string[] array = key.Split(':');
		if (array.Length != 2)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581223685));
		}
		string text = GetCurrentNode().LookupNamespace(array[0]);
		// The prefix must resolve to a non-empty namespace on the current node, so SetAttribute
		// must have registered it first.
		if (text == null || text == string.Empty)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581223725));
		}
		Address2 item = new Address2(array[0], array[1], text, value);
		// Add does not check for an existing key, so a repeated Add stores a second entry with the
		// same key.
		GetCurrentNode().Add(NodeFactory4.CreateFromValue(item, (IXmlNamespaceResolver2)GetCurrentNode()));
	}

	public void Clear()
	{
		// Copies the entries to an array first so the container is not changed while it is being
		// enumerated.
		IEntryCollection[] array = GetCurrentNode().ToArray();
		foreach (IEntryCollection entry in array)
		{
			GetCurrentNode().Remove(entry);
		}
	}

	public bool Remove(string key)
	{
		if (key == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581223890));
		}
		foreach (IEntryCollection item in GetCurrentNode())
		{
			// Only the first matching entry is removed. Returning at once avoids continuing an
			// enumeration over a modified container.
			if (item.GetEntry().Describe() == key)
			{
				GetCurrentNode().Remove(item);
				return true;
			}
		}
		return false;
	}

	public DynamicValue this[string key]
	{
		get
		{
			if (key == null)
			{
				throw new ArgumentNullException(StringDecoder2.GetString(1581223911));
			}
			// Looks up through the container's own string indexer and yields null when it finds
			// nothing.
			return (GetCurrentNode()[key] == null) ? null : GetCurrentNode()[key].GetEntry().GetOwnerInfo();
		}
		set
		{
			if (key == null)
			{
				throw new ArgumentNullException(StringDecoder2.GetString(1581223928));
			}
			// A null value just removes the entry. If Add then throws, for a malformed key or an
			// unresolved prefix, the old entry is already gone.
			Remove(key);
			if (value != null)
			{
				Add(key, value);
			}
		}
	}

	public ICollection<string> Keys
	{
		get
		{
			List<string> list = new List<string>();
			foreach (IEntryCollection item in GetCurrentNode())
			{
				list.Add(item.GetEntry().Describe());
			}
			return list;
		}
	}

	public ICollection<DynamicValue> Values
	{
		get
		{
			List<DynamicValue> list = new List<DynamicValue>();
			foreach (IEntryCollection item in GetCurrentNode())
			{
				Address2 entry = item.GetEntry();
				// Each element is a DynamicValue wrapping the whole key/value pair, not the
				// entry's bare value.
				list.Add(new DynamicValue(new KeyValuePair<string, DynamicValue>(entry.Describe(), entry.GetOwnerInfo())));
			}
			return list;
		}
	}

	public bool IsReadOnly => false;

	public bool HasFixedSize()
	{
		return false;
	}

	public IEnumerator<KeyValuePair<string, DynamicValue>> GetEnumerator()
	{
		return new XmlSettingsEnumerator(GetCurrentNode());
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		IEnumerator enumerator = GetEnumerator();
		return enumerator;
	}

	public void AddPairs(string key, KeyValuePair<string, DynamicValue>[] values)
	{
		Add(key, new DynamicValue(values));
	}

	public void AddValues(string key, DynamicValue[] values)
	{
		Add(key, new DynamicValue(values));
	}

	public void CopyValuesTo(Array array, int index)
	{
		// Only object[] and KeyValuePair<string, DynamicValue>[] are accepted. The pair array
		// receives raw pairs and object[] receives DynamicValue wrappers. Overrunning the array
		// makes SetValue throw.
		if (array.GetType() != typeof(object[]) && array.GetType() != typeof(KeyValuePair<string, DynamicValue>[]))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581223821));
		}
		bool pairs = array.GetType() == typeof(KeyValuePair<string, DynamicValue>[]);
		foreach (KeyValuePair<string, DynamicValue> pair in this)
		{
			array.SetValue(pairs ? (object)pair : new DynamicValue(pair), index++);
		}
	}

	public void CopyTo(KeyValuePair<string, DynamicValue>[] array, int index)
	{
		int num = index;
		foreach (IEntryCollection item in GetCurrentNode())
		{
			Address2 obj = item.GetEntry();
			array[num++] = new KeyValuePair<string, DynamicValue>(obj.Describe(), obj.GetOwnerInfo());
			// Copying stops quietly once the array is full instead of throwing. An index equal to
			// the array length still throws on the first write.
			if (num >= array.Length)
			{
				break;
			}
		}
	}

	public int Count => GetCurrentNode().GetCount();

	public object GetSyncRoot()
	{
		return syncRoot;
	}

	public bool IsThreadSafe()
	{
		return true;
	}

	public bool ContainsKey(string key)
	{
		return HasKeyName(key);
	}

	public bool TryGetValue(string key, out DynamicValue value)
	{
		bool result;
		// Scans twice, once for the check and once through the indexer.
		if (HasKeyName(key))
		{
			value = this[key];
			result = true;
		}
		else
		{
			value = null;
			result = false;
		}
		return result;
	}

	public void Add(KeyValuePair<string, DynamicValue> item)
	{
		Add(item.Key, item.Value);
	}

	public bool Contains(KeyValuePair<string, DynamicValue> item)
	{
		// Only the key is compared; the pair's value is ignored, and Remove(item) below does the
		// same.
		return HasKeyName(item.Key);
	}

	public bool Remove(KeyValuePair<string, DynamicValue> item)
	{
		return Remove(item.Key);
	}

	internal IStyleCollection GetCurrentNode()
	{
		return currentNode;
	}

	public int GetNodeCount()
	{
		return nodes.Count;
	}

	public int AppendNode()
	{
		IStyleCollection node = new XmlNodeContainer();
		nodes.Add(node);
		// The new container goes at the end and its index is returned, but it is not selected.
		return nodes.IndexOf(node);
	}

	public void SelectNode(int index)
	{
		// An out-of-range index throws from the list and leaves the selection unchanged.
		currentNode = nodes[index];
	}

	internal int CountNodes()
	{
		return nodes.Count;
	}

	internal DynamicValue GetCompositeValue(string file, string contentType)
	{
		// Keys are file and contentType joined by a decoded separator.
		DynamicValue result = this[file + StringDecoder2.GetString(1580706436) + contentType];
		return result;
	}

	internal void AddCompositeValue(string file, string contentType, string contentName, string defaultExtension)
	{
		// Registers defaultExtension under file when GetText finds nothing for it, before the
		// entry is added.
		if (GetText(file) == null)
		{
			SetAttribute(file, defaultExtension);
		}
		// An existing value is kept, so the entry is added only once.
		if (this[file + StringDecoder2.GetString(1580706436) + contentType] == null)
		{
			Add(file + StringDecoder2.GetString(1580706436) + contentType, new DynamicValue(contentName));
		}
	}

	internal void RemoveCompositeValue(string file, string contentType)
	{
		Remove(file + StringDecoder2.GetString(1580706436) + contentType);
	}

	/// <summary>
	/// Swallows every exception it receives.
	/// </summary>
	internal static void HandleError(Exception exception)
	{
	}
}
