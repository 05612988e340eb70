/// <summary>
/// Wraps a document stream behind one shared reader that feeds an xref source, a list of parsed
/// segment stores and a header object held in the trailer field. The version constructor builds a
/// fresh header and hands the rest of setup to the resource-loaded invoker. The stream constructor
/// first requires a marker within the first 1024 bytes, captures those bytes as text, parses the
/// header from offset 0 and then hands off. Dictionary lookups resolve through GetOwner, so segment
/// 0 acts as the primary segment. Reads of segment 0's security data switch the reader context off
/// and restore it afterwards.
/// </summary>
internal sealed class PdfDocument2 : IDataStreamSource, DocumentContext, System.IDisposable, IAnnotationHost, IStateMachine3
{
	/// <summary>
	/// Built in the version constructor or parsed in the stream constructor; Zoom falls back to its
	/// weight when the form has no definition.
	/// </summary>
	private readonly IWeighted trailer;

	private readonly string password = string.Empty;

	private readonly IDocumentCursor xref;

	private readonly IStreamReader2 reader;

	/// <summary>
	/// When non-null, GetOwner returns this map instead of the first segment's region, which
	/// changes where Contents, DocumentInfo, AcroForm and SetSecurityKey look.
	/// </summary>
	private INamedValueMap owner;

	/// <summary>
	/// Stores are kept in the order they were added; GetOwner, GetCatalog, DocumentData and
	/// Authenticate all read index 0.
	/// </summary>
	private readonly System.Collections.Generic.List<IStreamSurface> segments;

	private IDocumentNode acroForm;

	private IElementNode fontCache;

	/// <summary>
	/// Holds only the last value computed by Zoom, which recomputes it on every call.
	/// </summary>
	private double zoom;

	private IPropertyHolder permissions;

	private bool isModified;

	private System.IO.Stream inputStream;

	private IOptionHolder synchronizer;

	private int length;

	private bool updateFlag;

	public PdfDocument2(System.IO.Stream stream, DraneZo.PdfVersion version)
	{
		inputStream = stream;
		synchronizer = PdfObjectFactory.CreateEmptyBuffer();
		reader = PdfObjectFactory.OpenDocumentStream(stream, true);
		xref = PdfObjectFactory.CreateDocumentSource(this, reader);
		segments = new System.Collections.Generic.List<IStreamSurface>();
		trailer = PdfObjectFactory.CreateHeaderValue(string.Format(StringDecoder2.GetString(1581095660), PdfVersionExtensions.ToVersionString(version)));
		// The rest of construction is delegated to the invoker obtained from ResourceLoader7,
		// which receives this instance and the version.
		Initialize(version);
	}

	public PdfDocument2(System.IO.Stream stream, string password, bool buffered, DraneZo.Security.ICustomSecurityHandler securityHandler, DraneZo.Security.CertificateEncryptionOptions certificateOptions)
	{
		this.password = password;
		inputStream = stream;
		synchronizer = PdfObjectFactory.CreateEmptyBuffer();
		reader = PdfObjectFactory.OpenDocumentStream(inputStream, buffered);
		xref = PdfObjectFactory.CreateDocumentSource(this, reader);
		segments = new System.Collections.Generic.List<IStreamSurface>();
		// Throws before any parsing when the marker is absent from the first 1024 bytes.
		CheckHeader();
		reader.Seek(0L, System.IO.SeekOrigin.Begin);
		char[] buffer = new char[1024];
		reader.ReadChars(buffer, 0, 1024);
		System.Text.StringBuilder header = new System.Text.StringBuilder(1024);
		// Append(char[]) copies the whole array, so if fewer than 1024 chars were read, the text
		// ends in the '\0' values the array started with.
		header.Append(buffer);
		// ReadChars advanced the reader, and the serializer reads from the current position, so
		// this rewind makes it parse the header object from offset 0.
		reader.Seek(0L, System.IO.SeekOrigin.Begin);
		IAsyncWriter serializer = ObjectSerializer2.GetDefaultSerializer();
		IStreamObject trailerObject = PdfObjectFactory.CreateHeaderValue(StringDecoder2.GetString(1581095342));
		serializer.Transfer(reader, ref trailerObject);
		// The as cast leaves trailer null if the parsed object does not implement IWeighted.
		trailer = trailerObject as IWeighted;
		Initialize(header, serializer, securityHandler, certificateOptions);
	}

	private void Initialize(DraneZo.PdfVersion version)
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream stream = ResourceLoader7.GetResourceStream();
		string key = "C2.L!Ci+'2";
		invoker.Invoke(stream, key, new object[] { this, version });
	}

	private void Initialize(System.Text.StringBuilder header, IAsyncWriter serializer, DraneZo.Security.ICustomSecurityHandler securityHandler, DraneZo.Security.CertificateEncryptionOptions certificateOptions)
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream stream = ResourceLoader7.GetResourceStream();
		string key = "?YX=kCi+&^";
		invoker.Invoke(stream, key, new object[] { this, header, serializer, securityHandler, certificateOptions });
	}

	/// <summary>
	/// Returns true only when the reference resolves in the xref, its slice is non-null and its
	/// dictionary holds the same key that FontCache reads. A null item, or any exception during the
	/// lookup, gives false.
	/// </summary>
	private bool IsValidObjectReference(IStreamObject item)
	{
		if (item == null)
		{
			return false;
		}
		IChannelState state = item.GetWav();
		bool result = true;
		try
		{
			RecordHeader6 entry = GetXref().GetNode(state.Number(), state.Generation());
			// A miss triggers one full xref load and a single retry. If the xref is not an
			// XrefTable, the cast throws, and an entry still null afterwards throws on its first
			// use; the catch turns both into false.
			if (entry == null)
			{
				((XrefTable)GetXref()).LoadXref();
				entry = GetXref().GetNode(state.Number(), state.Generation());
			}
			// The lookup has a side effect: a Pending entry is reset to None before the slice is
			// checked.
			if (entry.GetValueKind() == CertificateStatus.Pending)
			{
				entry.SetValueKind(CertificateStatus.None);
			}
			if (GetXref().Slice(state.Number(), state.Generation()) == null)
			{
				result = false;
			}
		}
		catch (System.Exception)
		{
			result = false;
		}
		if (result)
		{
			INamedValueMap dictionary = item.GetDictionary();
			return dictionary != null && dictionary.GetChild(StringDecoder2.GetString(1580717382)) != null;
		}
		return false;
	}

	private void CheckHeader()
	{
		reader.Seek(0L, System.IO.SeekOrigin.Begin);
		byte[] buffer = new byte[1024];
		long read = reader.ReadBuffer(buffer, 0, buffer.Length);
		byte[] marker = System.Text.Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580231395));
		bool found = false;
		// Scans only the first 1024 bytes; a marker starting later is not found and the stream is
		// rejected.
		for (int i = 0; (long)i <= read - marker.Length; i++)
		{
			// found is set true for each start offset and cleared at the first differing byte, so
			// leaving the outer loop with true means a full match. If fewer bytes were read than
			// the marker's length, the loop never runs and the method throws.
			found = true;
			for (int j = 0; j < marker.Length; j++)
			{
				if (buffer[i + j] != marker[j])
				{
					found = false;
					break;
				}
			}
			if (found)
			{
				break;
			}
		}
		if (!found)
		{
			throw new DraneZo.InvalidPdfFileFormatException(StringDecoder2.GetString(1581095650));
		}
	}

	/// <summary>
	/// Tests, without moving the stream, whether token stands at the current position as a separate
	/// word. The byte before it must be whitespace unless the position is 0, leading whitespace is
	/// skipped, and the byte after it must end the word. Example: in "1 0 obj" followed by a
	/// newline, at offset 4 with token "obj", byte 3 is a space, bytes 4 to 6 match and the newline
	/// follows, so the result is true and the position returns to 4.
	/// </summary>
	internal static bool MatchesLeadingToken(System.IO.Stream stream, string token)
	{
		byte[] buffer = new byte[token.Length];
		long position = stream.Position;
		try
		{
			if (position > 0)
			{
				stream.Seek(-1L, System.IO.SeekOrigin.Current);
				if (!char.IsWhiteSpace((char)stream.ReadByte()))
				{
					return false;
				}
			}
			CommonHelpers.SkipWhitespace(stream);
			if (stream.Read(buffer, 0, buffer.Length) < buffer.Length)
			{
				return false;
			}
			for (int i = 0; i < buffer.Length; i++)
			{
				// Each char of token is cast to byte, so only its low 8 bits are compared.
				if (buffer[i] != (byte)token[i])
				{
					return false;
				}
			}
			int next = stream.ReadByte();
			// ReadByte gives -1 at end of stream, and this test also lets a 0 byte through, so
			// both end the token validly.
			if (next > 0 && !char.IsWhiteSpace((char)next))
			{
				return false;
			}
			return true;
		}
		finally
		{
			// Restores the saved position on every return path, including a thrown exception.
			stream.Position = position;
		}
	}

	/// <summary>
	/// Searches backward from the current position for the last occurrence of token, in windows of
	/// up to 64 KiB. On success the stream is left on the token's first byte; false comes only
	/// after a window starting at 0 has been scanned.
	/// </summary>
	internal static bool SeekLastToken(System.IO.Stream stream, string token)
	{
		if (stream.Length < token.Length)
		{
			return false;
		}
		byte[] buffer = new byte[65536];
		while (true)
		{
			// Steps back one window, or to 0 when fewer than 65536 bytes precede the position; in
			// that case the read can extend past the starting position.
			stream.Seek(-System.Math.Min((long)buffer.Length, stream.Position), System.IO.SeekOrigin.Current);
			int read = stream.Read(buffer, 0, buffer.Length);
			// Returns to the window start, so a match is reached by seeking start bytes forward.
			stream.Seek(-read, System.IO.SeekOrigin.Current);
			// The scan starts at the last offset where a whole token still fits in the window.
			for (int start = read - token.Length; start >= 0; start--)
			{
				bool match = true;
				for (int i = 0; i < token.Length; i++)
				{
					// Compares a byte with a char numerically, so token chars above 255 never
					// match.
					if (buffer[start + i] != token[i])
					{
						match = false;
						break;
					}
				}
				if (match)
				{
					stream.Seek(start, System.IO.SeekOrigin.Current);
					return true;
				}
			}
			if (stream.Position == 0L)
			{
				break;
			}
			// Moving forward token.Length bytes before the next step back makes consecutive
			// windows overlap by that much, so a token that straddles a window edge is still
			// found. Example: from position 100000 with a 9-byte token, the first window starts at
			// 34464 and the next step back starts from 34473, which reaches 0.
			stream.Seek(token.Length, System.IO.SeekOrigin.Current);
		}
		return false;
	}

	private void InitializeSecurity(DraneZo.Security.ICustomSecurityHandler securityHandler, DraneZo.Security.CertificateEncryptionOptions certificateOptions)
	{
		ArgumentInvoker invoker = ResourceLoader7.GetInvoker();
		System.IO.Stream stream = ResourceLoader7.GetResourceStream();
		string key = "k\\=jJCi+&n";
		invoker.Invoke(stream, key, new object[] { this, securityHandler, certificateOptions });
	}

	/// <summary>
	/// Copies the first segment's entry under the key that Contents reads into target, so each
	/// later segment carries that entry. When no segments exist yet, as for the first store added,
	/// nothing is copied.
	/// </summary>
	private void CopyContentsEntry(IStreamSurface target)
	{
		if (segments.Count > 0)
		{
			IStreamSurface first = segments[0];
			if (first.GetRegion().ContainsKey(StringDecoder2.GetString(1580231791)))
			{
				target.GetRegion().SetChild(StringDecoder2.GetString(1580231791), first.GetRegion()[StringDecoder2.GetString(1580231791)]);
			}
		}
	}

	/// <summary>
	/// Appends a new store to segments before parsing into it. It then positions the reader at
	/// offset, resets it and registers an ids holder carrying objectIds in the reader context, and
	/// only after that does the transfer fill the store.
	/// </summary>
	private IStreamSurface AddSegment(long offset, System.Collections.Generic.List<long> objectIds, DraneZo.Security.ICustomSecurityHandler securityHandler, DraneZo.Security.CertificateEncryptionOptions certificateOptions)
	{
		PdfDocumentStore store = new PdfDocumentStore(xref, this);
		store.SetSecurityHandler(securityHandler);
		store.SetCertificateOptions(certificateOptions);
		CopyContentsEntry(store);
		segments.Add(store);
		reader.Seek(offset, System.IO.SeekOrigin.Begin);
		reader.Reset();
		IAsyncWriter writer = PdfObjectFactory.CreateDefaultFontSet();
		IStreamObject target = store;
		IMetadataNode ids = PdfObjectFactory.CreateTokenObject(PdfObjectKind.Boolean);
		ids.SetIds(objectIds);
		reader.Context().Register(ids);
		writer.Transfer(reader, ref target);
		return store;
	}

	public int GetLength()
	{
		return length;
	}

	private void SetLength(int value)
	{
		length = value;
	}

	public System.Collections.Generic.List<IStreamSurface> GetSegments()
	{
		return segments;
	}

	public INamedValueMap GetOwner()
	{
		// With owner unset and no segments, the List indexer throws ArgumentOutOfRangeException.
		return owner ?? segments[0].GetRegion();
	}

	public IStreamObject ReadObject()
	{
		// Parses at the reader's current position: the object is created from the current token
		// kind and then filled by the default serializer.
		IStreamObject item = PdfObjectFactory.CreateFromToken(reader.Owner().GetTokenKind(), this);
		ObjectSerializer2.GetDefaultSerializer().Transfer(reader, ref item);
		return item;
	}

	/// <summary>
	/// Reads from an absolute position and then restores the reader's previous position, so a block
	/// read in the middle of parsing does not disturb it. The return value is the count actually
	/// read, which can be below count.
	/// </summary>
	public int ReadBlock(byte[] buffer, int position, int offset, int count)
	{
		long current = reader.Position();
		reader.Seek(position, System.IO.SeekOrigin.Begin);
		int read = reader.ReadBuffer(buffer, offset, count);
		reader.Seek(current, System.IO.SeekOrigin.Begin);
		return read;
	}

	public IStreamObject ReadObject(long offset, System.IO.SeekOrigin origin)
	{
		reader.Seek(offset, origin);
		return ReadObject();
	}

	public System.IO.Stream OpenReadStream()
	{
		return inputStream;
	}

	public System.IO.Stream OpenWriteStream()
	{
		return reader.BaseStream();
	}

	public void Dispose()
	{
		// After disposal, OpenReadStream returns null and ReleaseMemory no longer finds a
		// TrackingStream.
		reader.Close();
		inputStream = null;
	}

	public bool GetUpdateFlag()
	{
		return updateFlag;
	}

	public void SetUpdateFlag(bool value)
	{
		updateFlag = value;
	}

	public IWeighted Trailer()
	{
		return trailer;
	}

	public IDocumentNode AcroForm()
	{
		// The value is cached only once found; while the owner has no entry under this key, the
		// result is null and the lookup repeats on each call. Zoom, FontCache, HasXmpMetadata and
		// HasFormFields dereference it, so they require the entry to exist.
		if (acroForm == null)
		{
			IStreamObject entry = GetOwner().GetChild(StringDecoder2.GetString(1580247978));
			if (entry != null)
			{
				acroForm = PdfObjectFactory.CreateDocumentNode(entry.GetWav());
			}
		}
		return acroForm;
	}

	public IChannelState SecurityKey()
	{
		IStreamObject entry = GetOwner().GetChild(StringDecoder2.GetString(1580230507));
		// An entry counts only if it has both a dictionary and a state.
		if (entry != null && entry.GetDictionary() != null && entry.GetWav() != null)
		{
			return entry.GetWav();
		}
		// The loop starts at 1 because segment 0's region is what GetOwner returns when owner is
		// unset; when owner is set, segment 0 is not searched.
		for (int i = 1; i < segments.Count; i++)
		{
			entry = segments[i].GetRegion().GetChild(StringDecoder2.GetString(1580230507));
			if (entry != null && entry.GetDictionary() != null && entry.GetWav() != null)
			{
				return entry.GetWav();
			}
		}
		return null;
	}

	public void SetSecurityKey(IChannelState value)
	{
		if (value != null)
		{
			// Writes only to GetOwner, never to later segments; the value must also implement
			// IStreamObject, or the cast throws InvalidCastException.
			GetOwner().AddChild(StringDecoder2.GetString(1580230507), (IStreamObject)value);
		}
		else
		{
			GetOwner().RemoveChild(StringDecoder2.GetString(1580230507));
		}
	}

	public IMutableNodeList Contents()
	{
		IStreamObject entry = GetOwner().GetChild(StringDecoder2.GetString(1580231791));
		// Both this method and DocumentInfo return null when the owner has no entry under their
		// key.
		return entry?.GetSdl();
	}

	public INamedValueMap DocumentInfo()
	{
		IStreamObject entry = GetOwner().GetChild(StringDecoder2.GetString(1581150246));
		return entry?.GetDictionary();
	}

	public ITreeNavigator FontCache()
	{
		if (fontCache == null)
		{
			// Built once from the form value's entry under the key that IsValidObjectReference
			// also requires, then kept for the life of the document.
			IChannelState state = AcroForm().Value().GetDictionary().GetChild(StringDecoder2.GetString(1580717382))
				.GetWav();
			fontCache = PdfObjectFactory.CreateFormField(state);
		}
		return fontCache;
	}

	public double Zoom()
	{
		// A definition takes precedence: its label is parsed with the invariant culture, so "1.5"
		// gives 1.5, while a null or unparsable label such as "abc" yields 1.0. Without a
		// definition, the trailer's weight is used.
		if (AcroForm().GetDefinition() != null)
		{
			try
			{
				zoom = double.Parse(AcroForm().GetDefinition().GetLabel(), System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (System.Exception)
			{
				zoom = 1.0;
			}
		}
		else
		{
			zoom = Trailer().GetWeight();
		}
		return zoom;
	}

	public IPropertyHolder Permissions()
	{
		return permissions;
	}

	private void SetPermissions(IPropertyHolder value)
	{
		permissions = value;
	}

	public bool IsModified()
	{
		return isModified;
	}

	public void SetModified(bool value)
	{
		isModified = value;
	}

	public bool HasXmpMetadata()
	{
		if (AcroForm().GetLayout() != null)
		{
			// Decodes the whole layout content into one string with StreamReader, which defaults
			// to UTF-8 with byte-order-mark detection, and tests for the key as a plain substring.
			return new System.IO.StreamReader(AcroForm().GetLayout().GetContent().GetDecodedStream())
				.ReadToEnd().Contains(StringDecoder2.GetString(1580247269));
		}
		return false;
	}

	public bool HasFormFields()
	{
		// True only when the sibling map exists, its entry under the first key gives a non-null
		// list, and it also contains the second key.
		if (AcroForm().GetSibling() != null && AcroForm().GetSibling()[StringDecoder2.GetString(1581156606)].GetSdl() != null)
		{
			return AcroForm().GetSibling().ContainsKey(StringDecoder2.GetString(1581114744));
		}
		return false;
	}

	public DocumentContext GetDocumentContext()
	{
		return this;
	}

	public IDocumentCursor GetXref()
	{
		return xref;
	}

	public string Password()
	{
		return password;
	}

	public ISecurityHandler DocumentData()
	{
		// Turns the reader context off while the first segment's inner value is read, and restores
		// the earlier flag in finally even if the read throws.
		bool enabled = reader.Context().IsEnabled();
		try
		{
			reader.Context().SetEnabled(false);
			return segments[0].GetInnerValue();
		}
		finally
		{
			reader.Context().SetEnabled(enabled);
		}
	}

	public INamedValueMap GetCatalog()
	{
		return segments[0].GetCatalog();
	}

	public IOptionHolder Synchronizer()
	{
		return synchronizer;
	}

	/// <summary>
	/// Throws PdfException unless segment 0 is a PdfDocumentStore. Certificate options take
	/// precedence over the custom handler, and either one is applied only when the handler from
	/// DocumentData is not yet authenticated.
	/// </summary>
	public ISecurityHandler Authenticate(string password, DraneZo.Security.ICustomSecurityHandler securityHandler, DraneZo.Security.CertificateEncryptionOptions certificateOptions)
	{
		if (segments.Count == 0)
		{
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581114633));
		}
		PdfDocumentStore store = segments[0] as PdfDocumentStore;
		if (store == null)
		{
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581114633));
		}
		bool enabled = reader.Context().IsEnabled();
		try
		{
			// DocumentData saves and restores the already disabled state, so the context stays off
			// until this method's finally restores the caller's flag.
			reader.Context().SetEnabled(false);
			ISecurityHandler handler = DocumentData();
			if (certificateOptions != null && !handler.IsAuthenticated())
			{
				handler.ApplyCertificate(certificateOptions);
				return handler;
			}
			if (securityHandler != null && !handler.IsAuthenticated())
			{
				handler.ApplyHandler(securityHandler);
				return handler;
			}
			return handler;
		}
		catch (DraneZo.InvalidPasswordException)
		{
			// On a rejected password, the store authenticates directly: with the certificate
			// options if given, otherwise with the password parameter rather than the stored
			// field.
			if (certificateOptions != null)
			{
				return store.Authenticate(certificateOptions);
			}
			return store.Authenticate(password, securityHandler);
		}
		catch (System.NotSupportedException ex)
		{
			if (certificateOptions != null)
			{
				return store.Authenticate(certificateOptions);
			}
			// A NotSupportedException is retried with the custom handler only when its message
			// contains the handler's Filter; otherwise it is rethrown with its stack trace intact.
			if (securityHandler != null && ex.Message.Contains(securityHandler.Filter))
			{
				return store.Authenticate(password, securityHandler);
			}
			throw;
		}
		finally
		{
			reader.Context().SetEnabled(enabled);
		}
	}

	public void Begin()
	{
	}

	public void Finish()
	{
	}

	public void Reset()
	{
	}

	public void ReleaseMemory()
	{
		// Measures the bytes a TrackingStream gained since its last checkpoint, in units of
		// 1048576 bytes. Any positive growth is reported, the monitor's long value is set to 1,
		// and a new checkpoint is taken so the next call counts only later growth. Example: a
		// logical length of 3145728 with a checkpoint of 1048576 reports 2.
		if (inputStream is TrackingStream tracking && (decimal)(tracking.GetLogicalLength() - tracking.GetCheckpoint()) / new decimal(1048576u) > 0m)
		{
			MemoryMonitor.GetInstance().ReportReleased((decimal)(tracking.GetLogicalLength() - tracking.GetCheckpoint()) / new decimal(1048576u));
			MemoryMonitor.GetInstance().SetLong(1L);
			tracking.MarkCheckpoint();
		}
	}
}
