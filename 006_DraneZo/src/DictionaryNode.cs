/*
 * Implements a string-keyed dictionary object for a PDF-style object graph. It either stores its
 * children in a local NamedValueMap2 or, when built from another INamedValueMap, forwards almost
 * every read and write to that wrapped map. Mutators push this node's state (SetStyle) into
 * children and call NotifyChanged. SetChild refuses changes on a locked node unless the node is
 * dirty. The nested converter writes entries between begin and end dictionary markers, and its
 * Transfer parses tokens back into entries; it marks the node dirty for the duration so that
 * locked nodes can still be filled.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

internal class DictionaryNode : NodeBase3, ISignatureVerifier2, INamedValueMap, IStreamObject, DocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStreamObject>>, System.Collections.IEnumerable {
	/// <summary>
	/// Local children; every accessor ignores it while inner is set, and Transfer clears it before
	/// refilling.
	/// </summary>
	private NamedValueMap2
		entries;
	/// <summary>
	/// When non-null, the node is a forwarding wrapper: accessors and mutators delegate here, and
	/// the writers emit this map instead of entries.
	/// </summary>
	private INamedValueMap
		inner;
	/// <summary>
	/// Read through IsLocked, which reports inner's flag instead when the node is wrapped.
	/// </summary>
	private bool
		locked;
	/// <summary>
	/// The cast to DocumentContext throws InvalidCastException if source is not one. The chained
	/// constructor allocates a local map that then goes unused; SetStyle, now forwarding, writes
	/// source's own state back into source.
	/// </summary>
	public DictionaryNode(INamedValueMap source) : this ((DocumentContext)source) {
		inner = source;
		SetStyle(source.GetPdfValue());
	}
	/// <summary>
	/// A null context throws before any map is allocated.
	/// </summary>
	internal DictionaryNode(DocumentContext context) : base (context) {
		if (context == null) {
			throw new
			System.ArgumentNullException(StringDecoder2.GetString(1581151363));
		}
		entries = new
		NamedValueMap2();
	}
	internal DictionaryNode(DocumentContext context,
	bool isLocked) : this(context) {
		SetLocked(isLocked);
	}
	/// <summary>
	/// A wrapper reports the wrapped map's state, not its own.
	/// </summary>
	public override IChannelState GetPdfValue() {
		if (HasInner()) {
			return inner.GetPdfValue();
		}
		return base.GetPdfValue();
	}
	/// <summary>
	/// Pushes state into each non-null child that does not report HasWav (Transfer treats those as
	/// LazyPdfObject references) and is not this node itself, then stores it here. The self check
	/// stops a dictionary that directly contains itself from recursing forever. Nested dictionaries
	/// recurse through their own SetStyle.
	/// </summary>
	public override void SetStyle(IChannelState state) {
		if (HasInner()) {
			inner.SetStyle(state);
			return;
		}
		System.Collections.Generic.KeyValuePair<string, IStreamObject>
		     entry = default;
		IStreamObject child = default;
		using (System.Collections.Generic.Dictionary<string, IStreamObject>.Enumerator enumerator = GetEntryEnumerator()) {
			while (enumerator.MoveNext()) {
				entry = enumerator.Current;
				if (entry.Value == null) {
					continue;
				}
				child = entry.Value;
				if (child.HasWav()) {
					continue;
				}
				if ((object)child != (object)this) {
					child.SetStyle(state);
				}
			}
		}
		base.SetStyle(state);
	}
	public override PdfObjectKind GetItemKind() {
		return PdfObjectKind.Dictionary;
	}
	public override bool HasOsu() {
		return true;
	}
	public override INamedValueMap AsNamedValueMap() {
		return this;
	}
	protected override IStreamObject CreateEmptyCopy() {
		INamedValueMap copy = PdfObjectFactory.CreateStreamDictionary((DocumentContext)this, (bool?)null);
		return copy;
	}
	/// <summary>
	/// When wrapped, the wrapped map must itself be a DictionaryNode, or the cast throws
	/// InvalidCastException.
	/// </summary>
	public NamedValueMap2 GetEntries() {
		if (HasInner()) {
			return ((DictionaryNode)inner).GetEntries();
		}
		return entries;
	}
	/// <summary>
	/// The null check and NotifyChanged apply only on the unwrapped path.
	/// </summary>
	public void SetEntries(NamedValueMap2 value) {
		if (HasInner()) {
			((DictionaryNode)inner).SetEntries(value);
			return;
		}
		if (value == null) {
			throw new System.ArgumentNullException(StringDecoder2.GetString(1581151380));
		}
		entries = value;
		NotifyChanged(true);
	}
	public IStreamObject GetChild(string key) {
		if (HasInner()) {
			return inner.GetChild(key);
		}
		return entries[key];
	}
	public IStreamObject GetChild(INamedValue key) {
		return GetChild(key.GetValue());
	}
	public IStreamObject GetChild(INamedValue key,
	IStreamObject defaultValue, bool throwIfMissing) {
		return GetChild(key.GetValue(), defaultValue, throwIfMissing);
	}
	/// <summary>
	/// Checks ContainsKey first, so a missing key yields defaultValue, or a NullReferenceException
	/// when throwIfMissing is set. A key that is present but mapped to null still returns null.
	/// </summary>
	public IStreamObject GetChild(string key,
	IStreamObject defaultValue, bool throwIfMissing) {
		if (ContainsKey(key)) {
			return GetChild(key);
		}
		if (throwIfMissing) {
			throw new System.NullReferenceException(StringDecoder2.GetString(1581151401));
		}
		return defaultValue;
	}
	public IStreamObject this [string key] {
		get {
			return GetChild(key);
		}
	}
	public IStreamObject this [INamedValue key] {
		get {
			return GetChild(key.GetValue());
		}
	}
	/// <summary>
	/// Unlike SetChild, this skips the lock check and stores value itself, even for HasAbma values.
	/// value must be a non-null NodeBase3; otherwise the 'as' cast yields null and the container
	/// lookup throws.
	/// </summary>
	public void AddChild(string key,
	IStreamObject value) {
		if (HasInner()) {
			inner.AddChild(key, value);
			return;
		}
		entries.RemoveEntry(key);
		entries.SetEntry(key, value);
		// A child with no state of its own inherits this node's state.
		if (value.GetWav() == null) {
			value.SetStyle(
			    GetPdfValue());
		}
		// Children whose container is a ServiceContainer4 are told that this node wraps them.
		if ((value as NodeBase3).GetContainer() is ServiceContainer4) {
			(value as NodeBase3).SetInnerWrapper(this);
		}
		NotifyChanged(true);
	}
	public void AddChild(INamedValue key,
	IStreamObject value) {
		AddChild(key.GetValue(),
		         value);
	}
	public bool ContainsKey(string key) {
		if (HasInner()) {
			return inner.ContainsKey(key);
		}
		return entries.ContainsKey(key);
	}
	public bool ContainsKey(INamedValue key) {
		return ContainsKey(key.GetValue());
	}
	public System.Collections.Generic.ICollection<IStreamObject> Values() {
		if (HasInner()) {
			return inner.Values();
		}
		return entries.Values();
	}
	public System.Collections.Generic.Dictionary<string,
	IStreamObject>.KeyCollection Keys() {
		if (HasInner()) {
			return inner.Keys();
		}
		return entries.Keys();
	}
	/// <summary>
	/// The wrapped map's lock takes precedence; SetLocked only changes the local flag.
	/// </summary>
	public bool IsLocked() {
		if (HasInner()) {
			return inner.IsLocked();
		}
		return locked;
	}
	internal void SetLocked(bool value) {
		locked = value;
	}
	public void SetChild(INamedValue key,
	IStreamObject value) {
		SetChild(key.GetValue(),
		         value);
	}
	/// <summary>
	/// The lock check runs before delegation and uses this node's dirty flag even when wrapped. For
	/// example, a HasAbma value with no state gets a new dictionary with object number N from
	/// NextObjectNumber and generation 0, and the key then maps to that new object, not to value.
	/// </summary>
	public void SetChild(string key,
	IStreamObject value) {
		if (IsLocked() && !IsDirty()) {
			throw new
			ConfigurationException(StringDecoder2.GetString(1581152079));
		}
		if (HasInner()) {
			inner.SetChild(key, value);
			return;
		}
		if (!value.HasWav()) {
			value.SetStyle(
			    GetPdfValue());
		}
		if (value.HasAbma()) {
			IChannelState state = value.GetPdfValue();
			if (state == null) {
				state = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this,
				             GetDocument().NextObjectNumber(),
				             0,
				             value);
			}
			// Whatever is stored comes from the value's state object, cast to IStreamObject.
			entries.SetEntry(key, (IStreamObject)state);
		} else {
			entries.SetEntry(key, value);
		}
		NotifyChanged(true);
	}
	public void RemoveChild(string key) {
		if (HasInner()) {
			inner.RemoveChild(key);
			return;
		}
		// Only the unwrapped path rejects a null key; NotifyChanged runs whether or not the key
		// existed.
		if (key == null) {
			throw new System.ArgumentNullException(StringDecoder2.GetString(1581152111));
		}
		entries.RemoveEntry(key);
		NotifyChanged(true);
	}
	public void RemoveChild(INamedValue key) {
		RemoveChild(key.GetValue());
	}
	/// <summary>
	/// Returns the GetAbma result of the child under one fixed key, or null when that key is
	/// absent.
	/// </summary>
	public PdfStream GetLayout() {
		if (HasInner()) {
			return inner.GetLayout();
		}
		if (ContainsKey(StringDecoder2.GetString(1581192042))) {
			return GetChild(
			           StringDecoder2.GetString(1581192042)).GetAbma();
		}
		return null;
	}
	private bool HasInner() {
		return inner != null;
	}
	bool ISignatureVerifier2.Verify(IStreamReader2 reader) {
		// Peeks two bytes and passes them to the byte overload.
		return ((ISignatureVerifier2)this).Verify(reader.PeekBytes(2));
	}
	bool ISignatureVerifier2.Verify(byte[] data) {
		// Matches only the "<<" dictionary opener; data must hold at least two bytes, or indexing
		// throws.
		if (data[0] == '<' && data[1] == '<') {
			return true;
		}
		return false;
	}
	bool ISignatureVerifier2.CanWrite(IByteWriter writer) {
		return true;
	}
	PdfObjectKind ISignatureVerifier2.GetTimestampToken() {
		return PdfObjectKind.Dictionary;
	}
	System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<string,
	IStreamObject>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string,
	IStreamObject>>.GetEnumerator() {
		return GetEntryEnumerator();
	}
	/// <summary>
	/// Always enumerates the local entries, even when wrapped; SetStyle and the writers check
	/// HasInner before using it.
	/// </summary>
	public System.Collections.Generic.Dictionary<string,
	IStreamObject>.Enumerator GetEntryEnumerator() {
		return entries.GetEnumerator();
	}
	/// <summary>
	/// Each call creates a new converter over the shared serializer instance.
	/// </summary>
	public override IAsyncWriter GetSignerInfo() {
		return new
		       DictionaryNodeConverter(PdfObjectSerializer.Instance);
	}
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
		return GetEntryEnumerator();
	}
	public override string ToString() {
		if (Values() != null) {
			return Values().ToString();
		}
		return StringDecoder2.GetString(1581152096);
	}
	public IStreamObject GetNodeByPath(params string[] path) {
		return GetNodeByPath((System.Collections.Generic.IEnumerable<string>)path);
	}
	/// <summary>
	/// Walks one key per segment, returning null as soon as a segment reaches a non-map, a missing
	/// key or a null child. An empty path returns this node. For example, ["A","B"] yields
	/// this["A"]["B"] only if "A" maps to a map that contains "B".
	/// </summary>
	public IStreamObject GetNodeByPath(System.Collections.Generic.IEnumerable<string> path) {
		string key = null;
		IStreamObject current = this;
		foreach (string part in path) {
			key = part;
			INamedValueMap map = current.AsNamedValueMap();
			if (
			    map == null || !current.AsNamedValueMap().ContainsKey(key)) {
				current = null;
				break;
			}
			IStreamObject child = map[key];
			if (child == null) {
				current = null;
				break;
			}
			current = child;
		}
		return current;
	}
	/// <summary>
	/// Returns the key path to each map that holds key, found by a depth-first search starting at
	/// this node.
	/// </summary>
	public System.Collections.Generic.List<System.Collections.Generic.List<string>> FindPaths(string key) {
		System.Collections.Generic.List<System.Collections.Generic.List<string>>
		    results = new
		System.Collections.Generic.List<System.Collections.Generic.List<string>>();
		CollectPaths(key,
		     this,
		     new System.Collections.Generic.List<string>(),
		     results);
		return results;
	}
	private void CollectPaths(string key,
	INamedValueMap map,
	System.Collections.Generic.List<string> currentPath,
	System.Collections.Generic.List<System.Collections.Generic.List<string>> results) {
		// A hit stops the descent, so occurrences nested below a matching map are not reported.
		// For example, a root whose child "X" holds key gives [["X", key]].
		if (map[key] != null) {
			System.Collections.Generic.List<string>
			    found = new
			System.Collections.Generic.List<string>(currentPath);
			found.Add(key);
			results.Add(found);
			return;
		}
		foreach (System.Collections.Generic.KeyValuePair<string, IStreamObject> entry in map) {
			INamedValueMap childMap = entry.Value.AsNamedValueMap();
			if (childMap == null) {
				continue;
			}
			currentPath.Add(entry.Key);
			CollectPaths(key, childMap, currentPath, results);
			// Restores currentPath after each branch so that sibling branches start from the same
			// prefix.
			currentPath.RemoveAt(currentPath.Count - 1);
		}
	}
	private sealed class DictionaryNodeConverter : IAsyncWriter {
		private readonly ConverterBase
			converter;
		public DictionaryNodeConverter(ConverterBase baseConverter) {
			converter = baseConverter;
		}
		/// <summary>
		/// Wrapped nodes are written whole from inner, without the begin and end markers. Otherwise
		/// each key is written as a name and recorded on the writer's current context node before
		/// its value. EndDictionaryAsync sits in finally so the closing marker is written even when
		/// a child fails. A non-DictionaryNode value surfaces as ConversionException2.
		/// </summary>
		public async System.Threading.Tasks.Task<long> WriteAsync(IByteWriter writer,
		IStreamObject value) {
			try {
				IAsyncWriter valueWriter =
				    PdfObjectFactory.CreateDefaultFontSet();
				DictionaryNode node = (DictionaryNode)value;
				if (node.HasInner()) {
					return await valueWriter.WriteAsync(writer,
					                                    node.inner).ConfigureAwait(false);
				}
				try {
					long position =
					    await converter.BeginDictionaryAsync(writer).ConfigureAwait(false);
					using (System.Collections.Generic.Dictionary<string, IStreamObject>.Enumerator enumerator = node.entries.GetEnumerator()) {
						while (enumerator.MoveNext()) {
							System.Collections.Generic.KeyValuePair<string, IStreamObject>
							    entry = enumerator.Current;
							string key = entry.Key;
							await converter.WriteNameAsync(writer,
							                               key).ConfigureAwait(false);
							writer.Context().CurrentNode().SetName(key);
							await valueWriter.WriteAsync(writer,
							                             entry.Value).ConfigureAwait(false);
						}
					}
					return position;
				} finally {
					await converter.EndDictionaryAsync(writer).ConfigureAwait(false);
				}
			} catch (System.InvalidCastException ex) {
				throw new
				ConversionException2(ex.Message);
			}
		}
		/// <summary>
		/// Synchronous mirror of WriteAsync; it returns the value from BeginDictionary.
		/// </summary>
		public long Write(IByteWriter writer,
		IStreamObject value) {
			try {
				IAsyncWriter valueWriter =
				    PdfObjectFactory.CreateDefaultFontSet();
				DictionaryNode node = (DictionaryNode)value;
				if (node.HasInner()) {
					return valueWriter.Write(writer,
					                         node.inner);
				}
				try {
					long position =
					    converter.BeginDictionary(writer);
					string key;
					using (System.Collections.Generic.Dictionary<string, IStreamObject>.Enumerator enumerator = node.entries.GetEnumerator()) {
						while (enumerator.MoveNext()) {
							System.Collections.Generic.KeyValuePair<string, IStreamObject>
							    entry = enumerator.Current;
							key = entry.Key;
							converter.WriteName(writer,
							                    key);
							writer.Context().CurrentNode().SetName(key);
							valueWriter.Write(writer,
							                  entry.Value);
						}
					}
					return position;
				} finally {
					converter.EndDictionary(writer);
				}
			} catch (System.InvalidCastException ex) {
				throw new
				ConversionException2(ex.Message);
			}
		}
		/// <summary>
		/// Reuses target in place: entries are cleared and inner is detached, so a wrapper becomes
		/// a plain dictionary.
		/// </summary>
		public void Transfer(IStreamReader2 reader,
		ref IStreamObject target) {
			DictionaryNode node = null;
			try {
				node = (DictionaryNode)target;
				node.entries.Clear();
				node.inner = null;
				bool done = false;
				IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
				// Marking the node dirty lets SetChild pass the lock check while parsing; the
				// outer finally clears the flag even on failure.
				node.SetDirty(true);
				IStreamObject value;
				try {
					converter.ReadDictionaryStart(reader);
					while (!done) {
						// Consuming the fixed closing token ends the loop.
						if (reader.TryConsume(StringDecoder2.GetString(1580290562),
						                      false)) {
							done = true;
						} else {
							PdfObjectKind kind = reader.Owner().PeekTokenKind();
							switch (kind) {
							case PdfObjectKind.Comment:
								converter.SkipComment(reader);
								break;
							case PdfObjectKind.None:
								// Returning here still runs ReadDictionaryEnd and clears the dirty
								// flag, but skips the check for a following stream.
								return;
							case PdfObjectKind.Name:
								reader.Reset();
								string name =
								    converter.ReadName(reader);
								reader.Reset();
								PdfObjectKind next;
								while ((next = reader.Owner().PeekTokenKind()) == PdfObjectKind.Comment) {
									converter.SkipComment(reader);
									reader.Reset();
								}
								IMetadataNode metadata;
								// When the peeked kind after the name is the enum's default, the
								// key gets an empty ValueProvider2 instead of a parsed value.
								if (next != default(PdfObjectKind)) {
									value =
									    PdfObjectFactory.CreateFromToken(reader.Owner().PeekTokenKind(),
									             node);
									if (!value.HasWav()) {
										value.SetStyle(
										    node.GetPdfValue());
									}
									metadata =
									    reader.Context().CurrentNode();
									metadata.SetName(name);
									reader.SetState(metadata);
									serializer.Transfer(reader,
									                    ref value);
									// Lazy references are deduplicated against the document: an
									// object already registered under the same number and
									// generation replaces the value; otherwise the new one is
									// registered.
									if (value.HasWav()) {
										LazyPdfObject lazy = (LazyPdfObject)value;
										IStreamObject existing =
										    lazy.GetDocument().FindObject(lazy.ObjectNumber(),
										            lazy.Generation());
										if (existing != null) {
											value = existing;
										} else {
											lazy.GetDocument().RegisterObject(lazy.ObjectNumber(),
											        lazy.Generation(),
											        value);
										}
									}
								} else {
									value =
									    new ValueProvider2();
								}
								// Going through SetChild means HasAbma values are stored via their
								// state object.
								node.SetChild(name,
								              value);
								break;
							case PdfObjectKind.Null:
							case PdfObjectKind.String:
							// Any non-name token in key position is parsed and discarded, so it
							// consumes input without adding an entry.
							default:
								reader.Reset();
								IStreamObject skipped =
								    PdfObjectFactory.CreateFromToken(kind,
								             node);
								serializer.Transfer(reader,
								                    ref skipped);
								break;
							}
						}
						reader.Reset();
					}
				} finally {
					converter.ReadDictionaryEnd(reader);
				}
				reader.Reset();
				// Skips any '%' comment lines between the dictionary and a possible stream
				// keyword.
				while (!reader.EndOfStream() &&
				        reader.PeekChar() == '%') {
					converter.SkipComment(reader);
				}
				// If the fixed keyword follows, the dictionary becomes the header of a new stream
				// object, and target is replaced by that stream.
				if (reader.TryConsume(StringDecoder2.GetString(1580706915),
				                      false)) {
					IStreamObject stream = PdfObjectFactory.CreateStream((DocumentContext)node);
					stream.SetStyle(
					    node.GetPdfValue());
					new
					LayeredContent.ArchiveWriter(converter).Transfer(reader,
					        ref stream,
					        (INamedValueMap)node);
					// Reapplies the node's state after the transfer, which may have changed the
					// stream's state.
					stream.SetStyle(
					    node.GetPdfValue());
					target = stream;
				}
			} catch (System.InvalidCastException ex) {
				throw new
				ConversionException2(ex.Message);
			} finally {
				if (node != null) {
					node.SetDirty(false);
				}
			}
		}
	}
}
