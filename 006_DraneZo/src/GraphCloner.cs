/// <summary>
/// Copies values and indirect objects from another document cursor into the target document and
/// returns copies that belong to the target. Copy dispatches on the kind of value, and references
/// go through CopyObject. CopyObject records each copy in copiedObjects under a key built from the
/// source cursor and object number, so a repeated or cyclic reference finds the existing copy
/// instead of copying again. References reached through CopyReference get placeholders in
/// pendingReferences, which ResolvePending fills in after a Copy call made while no resolving is in
/// progress. When cloneEnabled and a deep copy are both on, objects are looked up in a
/// SignatureIndex so that equal content already in the document is reused.
/// </summary>
internal sealed class GraphCloner
{
	/// <summary>
	/// Holds stream-bearing objects that share one raw stream length. Add only queues an object,
	/// and hashing is put off until the next Find. Entries are keyed by the hex digest of the raw
	/// bytes, and the first object seen with a given digest is the one kept.
	/// </summary>
	private sealed class ContentIndex
	{
		private DefaultValueDictionary<string, IChannelState> entries = new DefaultValueDictionary<string, IChannelState>();

		private System.Collections.Generic.List<IChannelState> pending = new System.Collections.Generic.List<IChannelState>();

		public ContentIndex()
		{
		}

		/// <summary>
		/// Reads the whole raw stream into memory, using ToArray for a MemoryStream and otherwise
		/// reading Length bytes into a new buffer. It hashes the bytes with the default digest
		/// algorithm and writes each hash byte as two uppercase hex characters, high nibble first,
		/// so 0x3C becomes "3C". The source is disposed in the finally block whether or not hashing
		/// throws.
		/// </summary>
		private string ComputeHash(PdfStream stream)
		{
			byte[] data = null;
			if ((object)stream.Source().GetStream() is System.IO.MemoryStream)
			{
				data = ((object)stream.Source().GetStream() as System.IO.MemoryStream).ToArray();
			}
			else
			{
				int Length = (int)stream.Source().GetStream().Length;
				data = new byte[Length];
				stream.Source().GetStream().Read(data, 0, Length);
			}
			try
			{
				byte[] hash = DigestAlgorithms.CreateDefaultHashAlgorithm().ComputeHash(data);
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(hash.Length * 2);
				foreach (byte value in hash)
				{
					stringBuilder.Append(GraphCloner.ToHexChar((byte)(value >> 4)));
					stringBuilder.Append(GraphCloner.ToHexChar((byte)(value & 0xF)));
				}
				data = null;
				return stringBuilder.ToString();
			}
			finally
			{
				stream.Source().Dispose();
			}
		}

		/// <summary>
		/// Hashes every queued object and adds it only when its digest is new, so a later duplicate
		/// never replaces the earlier entry. The queue is then cleared, so each object is hashed
		/// once.
		/// </summary>
		private void Flush()
		{
			foreach (IChannelState item in pending)
			{
				string key = ComputeHash(item.GetAbma());
				if (!entries.ContainsKey(key))
				{
					entries.Add(key, item);
				}
			}
			pending.Clear();
		}

		internal void Add(IChannelState reference)
		{
			pending.Add(reference);
		}

		/// <summary>
		/// Objects without a stream give null. Flush runs first so that objects added since the
		/// last call can be found. An equal digest alone is not accepted: the two dictionaries must
		/// also pass MatchesProperties with depth 10 and defaultResult false, so a comparison that
		/// runs out of depth counts as a mismatch. Both stream sources are disposed afterwards.
		/// </summary>
		internal IChannelState Find(IChannelState reference)
		{
			PdfStream stream = reference.GetAbma();
			if (stream == null)
			{
				return null;
			}
			this.Flush();
			string text = ComputeHash(stream);
			if (entries.ContainsKey(text))
			{
				IChannelState candidate = entries[text];
				try
				{
					if (GraphCloner.MatchesProperties(stream.GetOsu(), candidate.GetOsu(), 10, false))
					{
						return candidate;
					}
					return null;
				}
				finally
				{
					stream.Source().Dispose();
					candidate.GetAbma().Source().Dispose();
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Tracks the highest value seen from GC.GetTotalMemory, read without forcing a collection. The
	/// value -1 means that no sample has been taken yet. For example, samples of 100, 80 and 120
	/// leave the stored value at 100, then 100, then 120.
	/// </summary>
	internal sealed class MemoryMonitor
	{
		private long peak = -1L;

		public MemoryMonitor()
		{
		}

		internal void Sample()
		{
			long current = System.GC.GetTotalMemory(forceFullCollection: false);
			if (GetBaseline() == -1 || current > GetBaseline())
			{
				peak = current;
			}
		}

		internal long GetBaseline()
		{
			return peak;
		}
	}

	/// <summary>
	/// Offers two lookup paths. Stream-bearing objects are bucketed by raw stream length into a
	/// ContentIndex, which compares digests and then properties. Dictionary objects are keyed by a
	/// recursive signature string, and a later Add with the same signature replaces the earlier
	/// object.
	/// </summary>
	private sealed class SignatureIndex
	{
		private System.Collections.Generic.Dictionary<int, GraphCloner.ContentIndex> streamIndices = new System.Collections.Generic.Dictionary<int, GraphCloner.ContentIndex>();

		private System.Collections.Generic.Dictionary<string, IChannelState> signatures = new System.Collections.Generic.Dictionary<string, IChannelState>();

		public SignatureIndex()
		{
		}

		private string GetSignature(IStreamObject value)
		{
			return this.GetSignature(value, 10);
		}

		/// <summary>
		/// Builds a text signature at most depth levels deep; at depth 0 it returns an empty
		/// string, so anything nested deeper is ignored. A value that carries a reference,
		/// dictionary, array or stream uses up one level. The checks run in a fixed order (stream,
		/// dictionary, array, text, number, name, null), and the first kind found decides the
		/// result. Streams, dictionaries and arrays yield hashes, while scalars yield their own
		/// text.
		/// </summary>
		private string GetSignature(IStreamObject value, int depth)
		{
			if (depth == 0)
			{
				return string.Empty;
			}
			if (value.HasWav() || value.HasOsu() || value.HasSdl() || value.HasAbma())
			{
				depth--;
			}
			if (value.GetAbma() != null)
			{
				return GetStreamSignature(value.GetAbma(), depth);
			}
			if (value.GetOsu() != null)
			{
				return GetDictionarySignature(value.GetOsu(), depth);
			}
			if (value.GetSdl() != null)
			{
				return GetArraySignature(value.GetSdl(), depth);
			}
			if (value.GetEpg() != null)
			{
				return value.GetEpg().ReadToken();
			}
			if (value.GetSm() != null)
			{
				return value.GetSm().DoubleValue().ToString();
			}
			if (value.GetYuv() != null)
			{
				return value.GetYuv().ToString();
			}
			if (value.GetNullObject() != null)
			{
				return StringDecoder2.GetString(1580709356);
			}
			return string.Empty;
		}

		/// <summary>
		/// Encodes the text as UTF-8 and hashes it, so signatures of any size shrink to a
		/// fixed-length hex digest.
		/// </summary>
		private string HashText(string text)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text.ToCharArray());
			return HashBytes(bytes);
		}

		private string HashBytes(byte[] data)
		{
			byte[] hash = DigestAlgorithms.CreateDefaultHashAlgorithm().ComputeHash(data);
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(hash.Length * 2);
			foreach (byte value in hash)
			{
				stringBuilder.Append(ToHexChar((byte)(value >> 4)));
				stringBuilder.Append(ToHexChar((byte)(value & 0xF)));
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Maps 0–9 to the characters '0'–'9' and 10–15 to 'A'–'F'; for example, 11 gives 65 + 11 −
		/// 10 = 66, which is 'B'. Only nibble values from 0 to 15 give hex digits.
		/// </summary>
		private static char ToHexChar(byte value)
		{
			if (value > 9)
			{
				return (char)(65 + value - 10);
			}
			return (char)(48 + value);
		}

		/// <summary>
		/// The signature joins the dictionary signature and a hash of the decoded stream bytes, so
		/// the same content under different stream dictionaries gives different signatures. The
		/// decoded data is read in 1024-byte chunks into memory before it is hashed.
		/// </summary>
		private string GetStreamSignature(PdfStream stream, int depth)
		{
			if (depth > 0)
			{
				depth--;
			}
			string text = GetDictionarySignature(stream.GetOsu(), depth);
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			int read = -1;
			byte[] buffer = new byte[1024];
			System.IO.Stream source = stream.Source().GetDecodedStream();
			while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
			{
				memoryStream.Write(buffer, 0, read);
			}
			return text + StringDecoder2.GetString(1580706615) + HashBytes(memoryStream.ToArray());
		}

		/// <summary>
		/// Concatenates each key, a separator and the child's signature in the order Keys() returns
		/// them, then hashes the result. The same entries listed in a different order therefore
		/// give a different signature.
		/// </summary>
		private string GetDictionarySignature(INamedValueMap map, int depth)
		{
			string text = string.Empty;
			foreach (string item in map.Keys())
			{
				text = text + item + StringDecoder2.GetString(1580636868) + GetSignature(map[item], depth);
			}
			return HashText(text);
		}

		private string GetArraySignature(IMutableNodeList list, int depth)
		{
			string text = string.Empty;
			foreach (IStreamObject item in list)
			{
				text += GetSignature(item, depth);
			}
			return HashText(text);
		}

		/// <summary>
		/// Streams are grouped by raw length, cast to int, and a bucket is created on first use. A
		/// reference with neither a stream nor a dictionary is not indexed.
		/// </summary>
		internal void Add(IChannelState reference)
		{
			PdfStream stream = reference.GetAbma();
			if (stream != null)
			{
				int key = (int)stream.Source().GetStream().Length;
				GraphCloner.ContentIndex value = null;
				if (!streamIndices.ContainsKey(key))
				{
					value = new GraphCloner.ContentIndex();
					streamIndices.Add(key, value);
				}
				else
				{
					value = streamIndices[key];
				}
				value.Add(reference);
			}
			else if (reference.GetOsu() != null)
			{
				string signature = GetSignature((IStreamObject)reference);
				signatures[signature] = reference;
			}
		}

		/// <summary>
		/// Returns null when no bucket or signature matches. A stream candidate is checked further
		/// by ContentIndex, while a dictionary match is accepted on its signature alone.
		/// </summary>
		internal IChannelState Find(IChannelState reference)
		{
			PdfStream stream = reference.GetAbma();
			if (stream != null)
			{
				int key = (int)stream.Source().GetStream().Length;
				if (streamIndices.ContainsKey(key))
				{
					return streamIndices[key].Find(reference);
				}
			}
			else if (reference.GetOsu() != null)
			{
				string signature = GetSignature((IStreamObject)reference);
				if (signatures.ContainsKey(signature))
				{
					return signatures[signature];
				}
			}
			return null;
		}
	}

	private DocumentContext document;

	/// <summary>
	/// Maps a source key from GetKey to the object number and generation of its copy in the target
	/// document.
	/// </summary>
	private DefaultValueDictionary<long, int[]> copiedObjects = new DefaultValueDictionary<long, int[]>();

	/// <summary>
	/// References that CopyReference has met but not yet copied, keyed like copiedObjects; each
	/// entry holds the source, its placeholder and the deep flag to copy with.
	/// </summary>
	private System.Collections.Generic.Dictionary<long, SegmentBounds> pendingReferences = new System.Collections.Generic.Dictionary<long, SegmentBounds>();

	private GraphCloner.SignatureIndex signatureIndex = new GraphCloner.SignatureIndex();

	private string[] excludedNames = null;

	/// <summary>
	/// Static, so it is shared by every GraphCloner instance.
	/// </summary>
	private static GraphCloner.MemoryMonitor memoryMonitor;

	private bool cloneEnabled = false;

	private bool reuseEnabled = false;

	/// <summary>
	/// The object most recently created by CopyObject; AddReferrer records it as a referrer.
	/// </summary>
	private IChannelState lastCopied = null;

	/// <summary>
	/// Maps a target object number to the objects recorded as referring to it, so RegisterCopy can
	/// rewrite their references when a newer copy replaces that object.
	/// </summary>
	private DefaultValueDictionary<int, System.Collections.Generic.List<IChannelState>> referrers = new DefaultValueDictionary<int, System.Collections.Generic.List<IChannelState>>();

	private bool deepCopy = false;

	private bool recursiveCopy = true;

	/// <summary>
	/// Nonzero while ResolvePending runs, which stops nested Copy calls from starting another
	/// resolve pass.
	/// </summary>
	private int resolveDepth = 0;

	/// <summary>
	/// When true, an exception while copying an object produces an empty placeholder object instead
	/// of being rethrown.
	/// </summary>
	private bool fallbackOnError = true;

	public GraphCloner(DocumentContext document)
	{
		this.document = document;
		if (!cloneEnabled)
		{
			return;
		}
		foreach (RecordHeader6 header in document.GetCursor().GetRange())
		{
			try
			{
				IChannelState reference = document.GetCursor().Slice(header);
				if (reference != null && reference.GetAbma() != null)
				{
					RegisterSignature(reference);
				}
			}
			catch (System.Exception ex)
			{
				CommonHelpers.IgnoreException(ex);
			}
		}
	}

	public bool IsFallbackOnError()
	{
		return fallbackOnError;
	}

	public void SetFallbackOnError(bool value)
	{
		fallbackOnError = value;
	}

	public bool IsCloneEnabled()
	{
		return cloneEnabled;
	}

	public void SetCloneEnabled(bool value)
	{
		cloneEnabled = value;
	}

	public bool IsReuseEnabled()
	{
		return reuseEnabled;
	}

	public void SetReuseEnabled(bool value)
	{
		reuseEnabled = value;
	}

	public bool IsDeepCopy()
	{
		return deepCopy;
	}

	public void SetDeepCopy(bool value)
	{
		deepCopy = value;
	}

	public string[] GetExcludedNames()
	{
		return excludedNames;
	}

	public void SetExcludedNames(string[] names)
	{
		excludedNames = names;
	}

	public IStreamObject Copy(IStreamObject value)
	{
		return Copy(value, false);
	}

	/// <summary>
	/// Takes a snapshot of the pending entries before copying them, because CopyObject removes
	/// entries and nested copies can add new ones while the loop runs. Each entry is copied at
	/// depth 0 with its own deep flag, and the resolved result is stored into its placeholder. The
	/// outer loop repeats until a pass leaves nothing pending.
	/// </summary>
	private void ResolvePending()
	{
		resolveDepth++;
		try
		{
			while (pendingReferences.Count > 0)
			{
				System.Collections.Generic.List<SegmentBounds> list = new System.Collections.Generic.List<SegmentBounds>();
				foreach (System.Collections.Generic.KeyValuePair<long, SegmentBounds> item in pendingReferences)
				{
					list.Add(item.Value);
				}
				foreach (SegmentBounds entry in list)
				{
					IStreamObject resolved = CopyObject(entry.First(), entry.Flag(), 0).Resolve();
					entry.Second().Value(resolved);
				}
			}
		}
		finally
		{
			resolveDepth--;
		}
	}

	public IStreamObject Copy(IStreamObject value, bool deep)
	{
		return Copy(value, deep, 0);
	}

	private IStreamObject Copy(IStreamObject value, bool deep, int depth)
	{
		return Copy(value, false, deep, depth);
	}

	private INamedValueMap CreateDictionary(INamedValueMap source)
	{
		return new DictionaryNode(document);
	}

	/// <summary>
	/// With no exclusion list nothing is excluded; otherwise a key is excluded only on an exact,
	/// case-sensitive match.
	/// </summary>
	private bool IsExcluded(string name)
	{
		if (GetExcludedNames() != null)
		{
			return System.Array.IndexOf(GetExcludedNames(), name) >= 0;
		}
		return false;
	}

	/// <summary>
	/// Two specific keys are copied deep even when the caller asked for a shallow copy.
	/// </summary>
	private bool IsForcedKey(string name)
	{
		if (!(name == StringDecoder2.GetString(1580206073)))
		{
			return name == StringDecoder2.GetString(1580249440);
		}
		return true;
	}

	private bool IsAllowed(string typeName, string key)
	{
		return true;
	}

	/// <summary>
	/// Reads the value of one specific key as a name or, failing that, as a text token. It returns
	/// null when the value is not a dictionary, the key is missing, or the value is neither kind.
	/// </summary>
	private string GetTypeName(IStreamObject value)
	{
		string result = null;
		INamedValueMap map = value.GetOsu();
		if (map != null && map.ContainsKey(StringDecoder2.GetString(1580725613)))
		{
			IStreamObject entry = map[StringDecoder2.GetString(1580725613)];
			INamedValue name = entry.GetYuv();
			if (name != null)
			{
				result = name.ToString();
			}
			else
			{
				ITextCursor text = entry.GetEpg();
				if (text != null)
				{
					result = text.ReadToken();
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copies each remaining key through Copy at the same depth, turning on deep copying for forced
	/// keys.
	/// </summary>
	private void CopyEntries(INamedValueMap source, INamedValueMap target, bool deep, int depth)
	{
		string key = null;
		foreach (string item in source.Keys())
		{
			key = item;
			if (!IsExcluded(key) && IsAllowed(GetTypeName(source), key))
			{
				target.SetChild(key, this.Copy(source[key], (deep || IsForcedKey(key)) ? true : false, depth));
			}
		}
	}

	/// <summary>
	/// A reference into the target document is returned unchanged, and one that has already been
	/// copied returns a handle to its copy. Otherwise a single placeholder is created and
	/// registered as pending, so every later reference to the same source returns that same
	/// placeholder until ResolvePending fills it. Values that are not references are copied
	/// normally.
	/// </summary>
	private IStreamObject CopyReference(IStreamObject value, bool deep)
	{
		if (value.GetWav() != null)
		{
			if ((object)value.GetWav().GetCursor() == (object)document.GetCursor())
			{
				return value;
			}
			IChannelState existing = FindCopy(value.GetWav().GetCursor(), value.GetWav().ObjectNumber(), value.GetWav().Generation());
			if (existing != null)
			{
				return existing;
			}
			SegmentBounds pending = FindPending(value.GetWav());
			IChannelState placeholder = null;
			if (pending == null)
			{
				// The placeholder takes its number from GetStart and has empty content; CopyObject
				// later reuses this number so that the final copy takes the placeholder's place.
				placeholder = new LazyPdfObject(document, document.GetCursor().GetStart(), 0, (IStreamObject)new ValueProvider2());
				AddPending(value.GetWav(), placeholder, deep);
			}
			else
			{
				placeholder = pending.Second();
			}
			return placeholder;
		}
		return Copy(value, deep);
	}

	private void CopyEntryReferences(INamedValueMap source, INamedValueMap target, bool deep)
	{
		string key = null;
		foreach (string item in source.Keys())
		{
			key = item;
			if (!IsExcluded(key) && IsAllowed(GetTypeName(source), key))
			{
				target.SetChild(key, this.CopyReference(source[key], (deep || IsForcedKey(key)) ? true : false));
			}
		}
	}

	private IMutableNodeList CreateArray(IMutableNodeList source)
	{
		return new JsonArrayNode(document);
	}

	private void CopyItems(IMutableNodeList source, IMutableNodeList target, bool deep, int depth)
	{
		for (int i = 0; i < source.GetCount(); i++)
		{
			target.Add(Copy(source[i], deep, depth));
		}
	}

	private void CopyItemReferences(IMutableNodeList source, IMutableNodeList target, bool deep)
	{
		for (int i = 0; i < source.GetCount(); i++)
		{
			target.Add(CopyReference(source[i], deep));
		}
	}

	private PdfStream CreateStream(PdfStream source)
	{
		return new LayeredContent(document);
	}

	internal void CopyAssembly(PdfStream source, PdfStream target)
	{
		CopyAssembly(source, target, 0);
	}

	/// <summary>
	/// Uses the filter named under one specific key, or a filter of kind None when that key is
	/// absent. It copies all raw bytes into a new array so the target gets its own MemoryStream,
	/// starts the target with an empty parameter dictionary, and then copies every entry of the
	/// source through the shallow Copy.
	/// </summary>
	private void CopyAssembly(PdfStream source, PdfStream target, int depth)
	{
		IStreamFilter2 filter;
		if (((INamedValueMap)source).ContainsKey(StringDecoder2.GetString(1580232699)))
		{
			filter = ResultFactory3.CreateFromDescriptor(((INamedValueMap)source)[StringDecoder2.GetString(1580232699)]);
		}
		else
		{
			filter = ResultFactory3.CreateByKind(ObjectKind3.None);
		}
		INamedValueMap parameters = new DictionaryNode(document);
		System.IO.Stream stream = source.Source().GetStream();
		byte[] data = new byte[stream.Length];
		stream.Read(data, 0, (int)stream.Length);
		target.Source().Initialize(filter, parameters, new System.IO.MemoryStream(data));
		foreach (string item in source.Keys())
		{
			((INamedValueMap)target).AddChild(item, Copy(((INamedValueMap)source)[item]));
		}
	}

	/// <summary>
	/// Works like CopyAssembly, except that the target is given the source's stream object itself
	/// rather than a copy of its bytes. Entries go through CopyReference without deep copying, so
	/// referenced objects become pending placeholders.
	/// </summary>
	internal void CopyAssemblyReference(PdfStream source, PdfStream target)
	{
		IStreamFilter2 filter;
		if (((INamedValueMap)source).ContainsKey(StringDecoder2.GetString(1580232699)))
		{
			filter = ResultFactory3.CreateFromDescriptor(((INamedValueMap)source)[StringDecoder2.GetString(1580232699)]);
		}
		else
		{
			filter = ResultFactory3.CreateByKind(ObjectKind3.None);
		}
		INamedValueMap parameters = new DictionaryNode(document);
		System.IO.Stream stream = source.Source().GetStream();
		target.Source().Initialize(filter, parameters, stream);
		foreach (string item in source.Keys())
		{
			((INamedValueMap)target).AddChild(item, CopyReference(((INamedValueMap)source)[item], false));
		}
	}

	/// <summary>
	/// Shifts the cursor's hash code into the upper 32 bits and adds the object number; for
	/// example, hash 5 and number 12 give 21474836480 + 12 = 21474836492. The generation argument
	/// does not affect the key.
	/// </summary>
	private long GetKey(IDocumentCursor cursor, int number, int generation)
	{
		return ((long)cursor.GetHashCode() << 32) + number;
	}

	/// <summary>
	/// Builds a new handle from the stored number and generation on each call, rather than
	/// returning a stored instance.
	/// </summary>
	private IChannelState FindCopy(IDocumentCursor cursor, int number, int generation)
	{
		IChannelState copy = null;
		long key = GetKey(cursor, number, generation);
		if (copiedObjects.ContainsKey(key))
		{
			int[] location = copiedObjects[key];
			copy = PdfObjectFactory.CreateDictionaryWithSize(document, location[0], location[1]);
		}
		return copy;
	}

	private long GetKey(IChannelState reference)
	{
		return GetKey(reference.GetCursor(), reference.ObjectNumber(), reference.Generation());
	}

	private SegmentBounds FindPending(IChannelState reference)
	{
		SegmentBounds pending = null;
		long key = GetKey(reference);
		if (pendingReferences.ContainsKey(key))
		{
			pending = pendingReferences[key];
		}
		return pending;
	}

	private void AddPending(IChannelState source, IChannelState placeholder, bool deep)
	{
		pendingReferences[GetKey(source)] = new SegmentBounds(source, placeholder, deep);
	}

	private void RemovePending(SegmentBounds pending)
	{
		pendingReferences.Remove(GetKey(pending.First()));
	}

	/// <summary>
	/// When the key already has a copy, such as the placeholder made for a skipped type, every
	/// recorded referrer of that earlier object has its references rewritten to the new copy before
	/// the mapping is overwritten.
	/// </summary>
	internal void RegisterCopy(IDocumentCursor cursor, int number, int generation, IChannelState copy)
	{
		long key = GetKey(cursor, number, generation);
		if (copiedObjects.TryGetValue(key, out int[] location))
		{
			RecordHeader6 header = document.GetCursor().GetNode(location[0], location[1]);
			IChannelState previous = document.GetCursor().Slice(header);
			ReplaceReferences(previous, copy);
			copiedObjects[key] = new int[2]
			{
				copy.ObjectNumber(),
				copy.Generation()
			};
		}
		else
		{
			copiedObjects[key] = new int[2]
			{
				copy.ObjectNumber(),
				copy.Generation()
			};
		}
	}

	private bool IsSkippedType(IChannelState reference)
	{
		return this.GetTypeName((IStreamObject)reference) == StringDecoder2.GetString(1580483708);
	}

	/// <summary>
	/// Streams are always indexable. A dictionary is indexable when it has either of two specific
	/// keys, or when its type value equals one specific name.
	/// </summary>
	private bool IsIndexable(IChannelState reference)
	{
		if (reference.GetAbma() != null)
		{
			return true;
		}
		if (reference.GetOsu() != null)
		{
			if (reference.GetOsu().ContainsKey(StringDecoder2.GetString(1580727635)) || reference.GetOsu().ContainsKey(StringDecoder2.GetString(1580250535)))
			{
				return true;
			}
			if (reference.GetOsu().ContainsKey(StringDecoder2.GetString(1580725613)))
			{
				string text = string.Empty;
				if (reference.GetOsu()[StringDecoder2.GetString(1580725613)].GetYuv() != null)
				{
					text = reference.GetOsu()[StringDecoder2.GetString(1580725613)].GetYuv().ToString();
				}
				else if (reference.GetOsu()[StringDecoder2.GetString(1580725613)].GetEpg() != null)
				{
					text = reference.GetOsu()[StringDecoder2.GetString(1580725613)].GetEpg().ReadToken();
				}
				if (text == StringDecoder2.GetString(1580727635))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Objects already in the target document are returned unchanged, and an existing copy is
	/// returned as a rebuilt handle. A new copy is registered before its content is filled in, so a
	/// cyclic reference back to the object finds it through FindCopy instead of recursing without
	/// end.
	/// </summary>
	private IChannelState CopyObject(IChannelState reference, bool deep, int depth)
	{
		if ((object)reference.GetCursor() == (object)document.GetCursor())
		{
			return reference;
		}
		IChannelState copy = null;
		int number = reference.ObjectNumber();
		int generation = reference.Generation();
		copy = FindCopy(reference.GetCursor(), number, generation);
		SegmentBounds pending = FindPending(reference);
		// During a deep copy, an existing copy that already has referrers gains lastCopied as
		// another referrer.
		if (IsDeepCopy() && copy != null && HasReferrers(copy))
		{
			AddReferrer(copy);
		}
		if (copy == null)
		{
			IStreamObject content = null;
			try
			{
				bool indexable = cloneEnabled && deep && IsIndexable(reference);
				if (indexable)
				{
					copy = FindDuplicate(reference);
					if (copy != null)
					{
						if (pending != null)
						{
							RemovePending(pending);
						}
						return copy;
					}
				}
				// A skipped type under deep copy gets an empty placeholder, which is registered
				// and given a referrer so that RegisterCopy can later swap in a real copy.
				if (IsSkippedType(reference) && IsDeepCopy())
				{
					IValueBox box = new ValueProvider2();
					copy = PdfObjectFactory.CreateDictionaryWithParent(document, document.GetCursor().GetStart(), 0, (IStreamObject)box);
					RegisterCopy(reference.GetCursor(), number, generation, copy);
					AddReferrer(copy);
					return copy;
				}
				// Passing skipContent as true creates only an empty shell of the right kind;
				// CopyContent fills it after registration.
				content = Copy(reference.Resolve(), true, deep, depth);
				int targetNumber = 0;
				// A pending placeholder's number is reused, so the objects that already point to
				// the placeholder end up pointing to this copy.
				if (pending != null)
				{
					targetNumber = pending.Second().ObjectNumber();
				}
				else
				{
					targetNumber = document.GetCursor().GetStart();
				}
				copy = PdfObjectFactory.CreateDictionaryWithParent(document, targetNumber, 0, content);
				RegisterCopy(reference.GetCursor(), number, generation, copy);
				if (pending != null)
				{
					RemovePending(pending);
				}
				lastCopied = copy;
				CopyContent(reference.Resolve(), content, deep, depth);
				// Registered only after the content is complete, so that later signature and hash
				// lookups see the full object.
				if (indexable)
				{
					RegisterSignature(copy);
				}
				return copy;
			}
			catch (System.Exception)
			{
				// The fallback copy is registered and clears the pending entry, so the same
				// failing source is not tried again.
				if (fallbackOnError)
				{
					content = new ValueProvider2();
					copy = PdfObjectFactory.CreateDictionaryWithParent(document, document.GetCursor().GetStart(), 0, content);
					RegisterCopy(reference.GetCursor(), number, generation, copy);
					if (pending != null)
					{
						RemovePending(pending);
					}
				}
				else
				{
					throw;
				}
				return copy;
			}
		}
		return copy;
	}

	/// <summary>
	/// Each nested level raises depth. Past 10 levels recursiveCopy is switched off, and from then
	/// on, unless deep copy is set, children go through the reference variants, which leave
	/// placeholders for ResolvePending instead of recursing.
	/// </summary>
	private void CopyContent(IStreamObject source, IStreamObject target, bool deep, int depth)
	{
		depth++;
		if (depth > 10)
		{
			recursiveCopy = false;
		}
		if (source is IMutableNodeList && target is IMutableNodeList)
		{
			if (recursiveCopy || IsDeepCopy())
			{
				CopyItems(source as IMutableNodeList, target as IMutableNodeList, deep, depth);
			}
			else
			{
				CopyItemReferences(source as IMutableNodeList, target as IMutableNodeList, deep);
			}
		}
		else if (source is PdfStream && target is PdfStream)
		{
			// Stream content is copied only into an empty target stream, which keeps the data of a
			// target that is already filled.
			if ((target as PdfStream).Source().GetStream().Length == 0)
			{
				if (recursiveCopy || IsDeepCopy())
				{
					CopyAssembly(source as PdfStream, target as PdfStream, depth);
				}
				else
				{
					CopyAssemblyReference(source as PdfStream, target as PdfStream);
				}
				return;
			}
		}
		else if (source is INamedValueMap && target is INamedValueMap)
		{
			if (recursiveCopy || IsDeepCopy())
			{
				CopyEntries(source as INamedValueMap, target as INamedValueMap, deep, depth);
			}
			else
			{
				CopyEntryReferences(source as INamedValueMap, target as INamedValueMap, deep);
			}
		}
	}

	/// <summary>
	/// Values are matched against the kinds in a fixed order, and the first kind that matches wins.
	/// A null value becomes an empty value, and a value of no known kind throws. Streams,
	/// dictionaries and arrays are created empty and filled by CopyContent unless skipContent is
	/// set.
	/// </summary>
	private IStreamObject Copy(IStreamObject value, bool skipContent, bool deep, int depth)
	{
		IStreamObject result = null;
		if (value == null)
		{
			result = new ValueProvider2();
		}
		else if (value.HasWav())
		{
			result = CopyObject(value.GetWav(), deep, depth);
		}
		else if (value.HasSm())
		{
			result = new NumericValue4(value.GetSm().DoubleValue());
		}
		else if (value.HasEpg())
		{
			result = new EncodedText2(document, value.GetEpg().GetText(), ImageFormat2.Auto);
		}
		else if (value.HasYuv())
		{
			result = new PathReference(value.GetYuv().GetValue());
		}
		else if (value.HasFwk())
		{
			result = new PdfBoolean(value.GetFwk().GetFlag());
		}
		else if (value.HasFme())
		{
			result = new ValueProvider2();
		}
		else if (value.HasDfm())
		{
			result = new TextToken3(value.AsDfm().GetContent());
		}
		else if (value.HasAbma())
		{
			result = CreateStream(value.GetAbma());
			if (!skipContent)
			{
				CopyContent(value, result, deep, depth);
			}
		}
		else if (value.HasOsu())
		{
			result = CreateDictionary(value.GetOsu());
			if (!skipContent)
			{
				CopyContent(value, result, deep, depth);
			}
		}
		else if (value.HasSdl())
		{
			result = CreateArray(value.GetSdl());
			if (!skipContent)
			{
				CopyContent(value, result, deep, depth);
			}
		}
		else
		{
			throw new System.Exception(StringDecoder2.GetString(1581169449));
		}
		if (memoryMonitor != null)
		{
			memoryMonitor.Sample();
		}
		// Pending placeholders are resolved after a Copy only when no resolve pass is already
		// running.
		if (resolveDepth == 0)
		{
			ResolvePending();
		}
		return result;
	}

	internal static bool IsMemoryMonitorActive()
	{
		return memoryMonitor != null;
	}

	/// <summary>
	/// Enabling keeps an existing monitor and its recorded peak, while disabling drops it so that
	/// Copy no longer samples memory.
	/// </summary>
	internal static void SetMemoryMonitor(bool enabled)
	{
		if (enabled)
		{
			if (memoryMonitor == null)
			{
				memoryMonitor = new GraphCloner.MemoryMonitor();
			}
		}
		else
		{
			memoryMonitor = null;
		}
	}

	internal static GraphCloner.MemoryMonitor GetMemoryMonitor()
	{
		return memoryMonitor;
	}

	private IChannelState FindDuplicate(IChannelState reference)
	{
		return signatureIndex.Find(reference);
	}

	private void RegisterSignature(IChannelState reference)
	{
		signatureIndex.Add(reference);
	}

	/// <summary>
	/// Does nothing until some object has been copied. The code treats a null lookup result as "no
	/// list yet" and creates the list on first use.
	/// </summary>
	private void AddReferrer(IChannelState reference)
	{
		if (lastCopied != null)
		{
			System.Collections.Generic.List<IChannelState> list = referrers[reference.ObjectNumber()];
			if (list == null)
			{
				list = new System.Collections.Generic.List<IChannelState>();
				referrers[reference.ObjectNumber()] = list;
			}
			list.Add(lastCopied);
		}
	}

	private bool HasReferrers(IChannelState reference)
	{
		return referrers[reference.ObjectNumber()] != null;
	}

	private void ReplaceReferences(IChannelState previous, IChannelState copy)
	{
		System.Collections.Generic.List<IChannelState> list = referrers[previous.ObjectNumber()];
		if (list != null)
		{
			foreach (IChannelState item in list)
			{
				ReplaceReference((IStreamObject)item, previous, copy);
			}
		}
	}

	private void ReplaceReference(IStreamObject value, IChannelState previous, IChannelState copy)
	{
		if (value.GetSdl() != null)
		{
			ReplaceReference(value.GetSdl(), previous, copy);
		}
		else if (value.GetOsu() != null)
		{
			ReplaceReference(value.GetOsu(), previous, copy);
		}
	}

	/// <summary>
	/// Matching positions are collected first and replaced after the scan, so the loop does not
	/// change the list while it reads it. Items match by object number only, and non-reference
	/// items are searched recursively.
	/// </summary>
	private void ReplaceReference(IMutableNodeList list, IChannelState previous, IChannelState copy)
	{
		System.Collections.Generic.List<int> indices = new System.Collections.Generic.List<int>();
		for (int i = 0; i < list.GetCount(); i++)
		{
			if (list[i].GetWav() != null)
			{
				if (list[i].GetWav().ObjectNumber() == previous.ObjectNumber())
				{
					indices.Add(i);
				}
			}
			else
			{
				ReplaceReference(list[i], previous, copy);
			}
		}
		foreach (int index in indices)
		{
			list.RemoveAt(index);
			list.Insert(copy, index);
		}
	}

	/// <summary>
	/// Takes a snapshot of the key and value pairs before calling AddChild, so the map is not
	/// modified while its keys are enumerated.
	/// </summary>
	private void ReplaceReference(INamedValueMap map, IChannelState previous, IChannelState copy)
	{
		string name = null;
		System.Collections.Generic.List<object[]> list = new System.Collections.Generic.List<object[]>();
		foreach (string item in map.Keys())
		{
			name = item;
			IStreamObject child = map[name];
			list.Add(new object[2]
			{
				name,
				child
			});
		}
		foreach (object[] pair in list)
		{
			string key = pair[0] as string;
			IStreamObject child = pair[1] as IStreamObject;
			if (child.GetWav() != null)
			{
				if (child.GetWav().ObjectNumber() == previous.ObjectNumber())
				{
					map.AddChild(key, (IStreamObject)copy);
				}
			}
			else
			{
				ReplaceReference(child, previous, copy);
			}
		}
	}

	private static char ToHexChar(byte value)
	{
		if (value > 9)
		{
			return (char)(65 + value - 10);
		}
		return (char)(48 + value);
	}

	/// <summary>
	/// Null on either side gives false, and depth 0 gives defaultResult. Equal object numbers count
	/// as a match. Otherwise the resolved values are compared one level deeper, but only while
	/// depth is positive; a negative depth compares object numbers alone.
	/// </summary>
	private static bool ReferencesMatch(IChannelState first, IChannelState second, int depth, bool defaultResult)
	{
		if (first == null || second == null)
		{
			return false;
		}
		if (depth == 0)
		{
			return defaultResult;
		}
		bool result = first.ObjectNumber() == second.ObjectNumber();
		if (!result && depth > 0)
		{
			result = ValuesMatch(first.Resolve(), second.Resolve(), depth - 1, defaultResult);
		}
		return result;
	}

	/// <summary>
	/// Both sides must be present; the tokens must match exactly.
	/// </summary>
	private static bool TextsMatch(ITextCursor first, ITextCursor second)
	{
		if (first != null && second != null)
		{
			return first.ReadToken() == second.ReadToken();
		}
		return false;
	}

	/// <summary>
	/// Compares the two values as doubles with exact equality, so 1 and 1.0 match, while values
	/// that differ only by rounding do not.
	/// </summary>
	private static bool NumbersMatch(INumericValue first, INumericValue second)
	{
		if (first != null && second != null)
		{
			return first.DoubleValue() == second.DoubleValue();
		}
		return false;
	}

	/// <summary>
	/// Lengths must be equal, and elements are compared pairwise in order, with the first mismatch
	/// ending the comparison.
	/// </summary>
	private static bool ArraysMatch(IMutableNodeList first, IMutableNodeList second, int depth, bool defaultResult)
	{
		if (first == null || second == null)
		{
			return false;
		}
		if (first.GetCount() != second.GetCount())
		{
			return false;
		}
		for (int i = 0; i < first.GetCount(); i++)
		{
			if (!ValuesMatch(first[i], second[i], depth - 1, defaultResult))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Two nulls match and one null does not. The kind of the first value decides which comparison
	/// runs, and each helper returns false when the second value lacks that kind. A first value of
	/// none of the checked kinds, such as a name or a boolean, counts as a match.
	/// </summary>
	private static bool ValuesMatch(IStreamObject first, IStreamObject second, int depth, bool defaultResult)
	{
		bool result = true;
		if (first == null)
		{
			if (second == null)
			{
				return true;
			}
		}
		if (first == null || second == null)
		{
			result = false;
		}
		else if (first.GetWav() != null)
		{
			result = ReferencesMatch(first.GetWav(), second.GetWav(), depth - 1, defaultResult);
		}
		else if (first.GetEpg() != null)
		{
			result = TextsMatch(first.GetEpg(), second.GetEpg());
		}
		else if (first.GetSm() != null)
		{
			result = NumbersMatch(first.GetSm(), second.GetSm());
		}
		else if (first.GetOsu() != null)
		{
			result = MatchesProperties(first.GetOsu(), second.GetOsu(), depth - 1, defaultResult);
		}
		else if (first.GetSdl() != null)
		{
			result = ArraysMatch(first.GetSdl(), second.GetSdl(), depth - 1, defaultResult);
		}
		return result;
	}

	/// <summary>
	/// Skips one key when the type value equals a specific name, and skips two other keys in every
	/// case.
	/// </summary>
	private static bool IsComparedKey(string key, INamedValueMap map)
	{
		if (key == StringDecoder2.GetString(1580722739) && map.ContainsKey(StringDecoder2.GetString(1580725613)) && map[StringDecoder2.GetString(1580725613)].GetYuv() != null && map[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580250535))
		{
			return false;
		}
		if (key != StringDecoder2.GetString(1580231945) && key != StringDecoder2.GetString(1580727666))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false for a fixed set of dictionary shapes, checked by type, subtype or the presence
	/// of a key, and returns true for any other dictionary.
	/// </summary>
	private static bool RequiresStreamComparison(INamedValueMap map)
	{
		if ((map.ContainsKey(StringDecoder2.GetString(1580725613)) && map[StringDecoder2.GetString(1580725613)] != null && map[StringDecoder2.GetString(1580725613)].GetYuv() != null && map[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580250535) && map.ContainsKey(StringDecoder2.GetString(1580230355)) && map[StringDecoder2.GetString(1580230355)] != null && map[StringDecoder2.GetString(1580230355)].GetYuv() != null && map[StringDecoder2.GetString(1580230355)].GetYuv().ToString() == StringDecoder2.GetString(1580461630)) || map.ContainsKey(StringDecoder2.GetString(1580727635)) || (map[StringDecoder2.GetString(1580725613)] != null && map[StringDecoder2.GetString(1580725613)].GetYuv() != null && (map[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580727635) || map[StringDecoder2.GetString(1580725613)].GetYuv().ToString() == StringDecoder2.GetString(1580228935))))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Every key of second must exist in first. Every compared key of first must exist in second
	/// with a matching value, while keys that are not compared may be missing from second. After
	/// the entries pass, the stream data is compared if either dictionary requires it.
	/// </summary>
	internal static bool MatchesProperties(INamedValueMap first, INamedValueMap second, int depth, bool defaultResult)
	{
		string key = null;
		if (first == null | second == null)
		{
			return false;
		}
		foreach (string item in second.Keys())
		{
			key = item;
			if (!first.ContainsKey(key))
			{
				return false;
			}
		}
		foreach (string name in first.Keys())
		{
			if (!IsComparedKey(name, first))
			{
				continue;
			}
			if (!second.ContainsKey(name))
			{
				return false;
			}
			IStreamObject firstValue = first[name];
			IStreamObject secondValue = second[name];
			if (!ValuesMatch(firstValue, secondValue, depth - 1, defaultResult))
			{
				return false;
			}
		}
		if ((RequiresStreamComparison(first) || RequiresStreamComparison(second)) && !StreamsMatch(first.GetAbma(), second.GetAbma()))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Two missing streams match and one missing stream does not. Unequal data lengths end the
	/// comparison before any bytes are read. Both sources are disposed afterwards.
	/// </summary>
	private static bool StreamsMatch(PdfStream first, PdfStream second)
	{
		if (first == null && second == null)
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		try
		{
			if (first.Source().GetDataLength() != second.Source().GetDataLength())
			{
				return false;
			}
			return StreamsMatch(first.Source().GetStream(), second.Source().GetStream());
		}
		finally
		{
			first.Source().Dispose();
			second.Source().Dispose();
		}
	}

	/// <summary>
	/// Rewinds both streams and compares them in 1024-byte chunks. Each round must return equal
	/// byte counts with equal bytes, and the loop ends when either read returns 0.
	/// </summary>
	private static bool StreamsMatch(System.IO.Stream first, System.IO.Stream second)
	{
		first.Seek(0L, System.IO.SeekOrigin.Begin);
		second.Seek(0L, System.IO.SeekOrigin.Begin);
		byte[] firstBuffer = new byte[1024];
		byte[] secondBuffer = new byte[1024];
		int firstRead;
		int secondRead;
		do
		{
			firstRead = first.Read(firstBuffer, 0, firstBuffer.Length);
			secondRead = second.Read(secondBuffer, 0, secondBuffer.Length);
			if (firstRead != secondRead)
			{
				return false;
			}
			for (int i = 0; i < firstRead; i++)
			{
				if (firstBuffer[i] != secondBuffer[i])
				{
					return false;
				}
			}
		}
		while (firstRead > 0 && secondRead > 0);
		return true;
	}

	/// <summary>
	/// Wraps the value in a new object with generation 0 and a number taken from GetStart.
	/// </summary>
	internal IChannelState CreateNewWav(IStreamObject value)
	{
		return PdfObjectFactory.CreateDictionaryWithParent(document, document.GetCursor().GetStart(), 0, value);
	}
}
