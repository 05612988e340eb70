/*
 * Parses a container from a stream and exposes its key streams, entries, tables and content, and
 * rebuilds packages through ProtectedPackageWriter. The constructor builds the container, gathers
 * one IByteStream per distinct ObjectIdentifier and chooses the content stream and contentType.
 * The two chains behind the table getters load lazily and only once through EnsureTablesLoaded,
 * and GetEntries caches its PartCollection. GetDecryptedStream stacks one CryptoStream per key
 * stream over the content. The static ReencryptPackage overloads read a source in this way and
 * write its content, tables or entries to a sink.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

internal sealed class EncryptedPackageReader
	: ContainerReaderBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<ObjectIdentifier, IByteStream> keyStreams = new Dictionary<ObjectIdentifier, IByteStream>();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private atn container;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ObjectIdentifier contentType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Asn1EncodingStream encodedContent;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PartCollection parts;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Chain primaryChain;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Chain secondaryChain;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool tablesLoaded = false;

	public EncryptedPackageReader(byte[] encrypted)
		: this(new MemoryStream(encrypted, false))
	{
	}

	public EncryptedPackageReader(Asn1EncodingStream rawBody, byte[] encrypted)
		: this(rawBody, new MemoryStream(encrypted, false))
	{
	}

	public EncryptedPackageReader(Stream src)
		: this(null, src)
	{
	}

	public EncryptedPackageReader(Asn1EncodingStream rawBody, Stream src)
		: base(src)
	{
		try
		{
			this.encodedContent = rawBody;
			this.container = atn.wbm((object)auju.GetParameterInfo(16));
			cvz cvz = this.container.wbn();
			// Only the first stream per key is kept; items whose key throws EncodeException are
			// skipped and do not stop the loop.
			for (IStreamBase item; (item = cvz.aidf()) != null;)
			{
				FunctionWrapper wrapper = FunctionWrapper.Wrap((object)item);
				try
				{
					ObjectIdentifier key = wrapper.GetExpression();
					if (!this.keyStreams.ContainsKey(key))
					{
						this.keyStreams[key] = BinaryHelper.kyy(key);
					}
				}
				catch (EncodeException)
				{
				}
			}

			OidParameterHolder holder = this.container.wbo();
			IReadableSource source = (IReadableSource)holder.GetParameterInfo(4);
			if (source != null)
			{
				Asn1EncodingStream content = new Asn1EncodingStream(holder.GetAlgorithmId(), source.OpenRead());
				// A rawBody from the caller takes precedence, and the content built from the
				// container is then closed with FinishEncoding and dropped.
				if (this.encodedContent == null)
				{
					this.encodedContent = content;
				}
				else
				{
					content.FinishEncoding();
				}
			}

			// When there is no content at all, contentType falls back to the holder's algorithm
			// id.
			this.contentType = ((this.encodedContent == null) ? holder.GetAlgorithmId() : this.encodedContent.GetObjectId());
		}
		catch (IOException ex)
		{
			// IOExceptions are rethrown as ProcessingException7, with the original message
			// appended and the original kept as the inner exception.
			throw new ProcessingException7(StringTable.xjd(-301766306) + ex.Message, ex);
		}
	}

	public int GetEntryCount()
	{
		return this.container.wbm().axfx();
	}

	public ISet<string> GetKeyNames()
	{
		HashSet<string> hashSet = new HashSet<string>();
		foreach (ObjectIdentifier key in this.keyStreams.Keys)
		{
			hashSet.Add(key.aush());
		}

		return hashSet;
	}

	public PartCollection GetEntries()
	{
		// The collection is built once and cached, so later calls return the same PartCollection.
		if (this.parts == null)
		{
			EnsureTablesLoaded();
			List<BindingSource> list = new List<BindingSource>();
			Dictionary<ObjectIdentifier, byte[]> dictionary = new Dictionary<ObjectIdentifier, byte[]>();
			foreach (KeyValuePair<ObjectIdentifier, IByteStream> keyValuePair in this.keyStreams)
			{
				dictionary[keyValuePair.Key] = BinaryHelper.kyx(keyValuePair.Value);
			}

			try
			{
				cvz cvz = this.container.wbr();
				for (IStreamBase item; (item = cvz.aidf()) != null;)
				{
					DataFieldDescriptor descriptor = DataFieldDescriptor.FromObject((object)item);
					// Each descriptor must name a key gathered in the constructor; otherwise the
					// dictionary indexer throws KeyNotFoundException, which is not wrapped the way
					// IOException is.
					byte[] array = dictionary[descriptor.GetSource().GetExpression()];
					list.Add(new BindingSource(descriptor, this.contentType, null, array));
				}
			}
			catch (IOException ex)
			{
				throw new ProcessingException7(StringTable.xjd(-301766306) + ex.Message, ex);
			}

			this.parts = new PartCollection(list);
		}

		return this.parts;
	}

	public IMatchEnumerable<CertificateWrapper2> GetPrimaryTableA()
	{
		this.EnsureTablesLoaded();
		return MemberNameMap.bymh(this.primaryChain);
	}

	public IMatchEnumerable<DataSource> GetPrimaryTableB()
	{
		this.EnsureTablesLoaded();
		return MemberNameMap.bymi(this.primaryChain);
	}

	public IMatchEnumerable<CellReference2> GetSecondaryTable()
	{
		this.EnsureTablesLoaded();
		return MemberNameMap.bymj(this.secondaryChain);
	}

	public IMatchEnumerable<WritableContent> GetKeyedTable(ObjectIdentifier contentType)
	{
		this.EnsureTablesLoaded();
		return MemberNameMap.bymh(this.secondaryChain, contentType);
	}

	private void EnsureTablesLoaded()
	{
		if (this.tablesLoaded)
		{
			return;
		}

		// The flag is set before loading, so after a failure later calls return at once and the
		// chains keep whatever was assigned before it.
		this.tablesLoaded = true;
		try
		{
			this.primaryChain = ToChain(this.container.wbp());
			this.secondaryChain = ToChain(this.container.wbq());
		}
		catch (IOException ex)
		{
			throw new ProcessingException7(StringTable.xjd(-301766335), ex);
		}
	}

	public ObjectIdentifier GetEncryptionKey()
	{
		return this.contentType;
	}

	public Asn1EncodingStream GetDecryptedStream()
	{
		if (this.encodedContent == null)
		{
			// Returns null when neither rawBody nor the container supplied content.
			return null;
		}

		Stream stream = this.encodedContent.GetStream();
		foreach (IByteStream from in this.keyStreams.Values)
		{
			// Each key stream wraps the stream before it, in the order keyStreams enumerates, so
			// the last one becomes the outermost layer.
			stream = new CryptoStream(stream, from, null);
		}

		return new Asn1EncodingStream(this.encodedContent.GetObjectId(), stream);
	}

	public static Stream ReencryptPackage(Stream src, PartCollection parts, Stream sink)
	{
		ProtectedPackageWriter writer = new ProtectedPackageWriter();
		EncryptedPackageReader reader = new EncryptedPackageReader(src);
		// Parts are added before the part stream is opened, and that stream is disposed only after
		// all three tables are written.
		writer.AddParts(parts);
		Asn1EncodingStream content = reader.GetDecryptedStream();
		bool flag = content != null;
		Stream stream = writer.WrapPartStream(sink, reader.GetEncryptionKey(), flag);
		if (flag)
		{
			StreamUtil.axgf(content.GetStream(), stream);
		}

		writer.AddByteItems(reader.GetPrimaryTableA());
		writer.AddByteItems(reader.GetPrimaryTableB());
		writer.AddByteItems(reader.GetSecondaryTable());
		stream.Dispose();
		return sink;
	}

	public static Stream ReencryptPackage(Stream src, IMatchEnumerable<DataSource> dataSources, IMatchEnumerable<CellReference2> cellReferences, IMatchEnumerable<CertificateWrapper2> certificates, Stream sink)
	{
		ProtectedPackageWriter writer = new ProtectedPackageWriter();
		EncryptedPackageReader reader = new EncryptedPackageReader(src);
		writer.AddPartNameSequence((IEnumerable<string>)reader.GetKeyNames());
		Asn1EncodingStream content = reader.GetDecryptedStream();
		bool flag = content != null;
		Stream stream = writer.WrapPartStream(sink, reader.GetEncryptionKey(), flag);
		if (flag)
		{
			StreamUtil.axgf(content.GetStream(), stream);
		}

		// Null collections are skipped; the reader's own entries are added last in every case, and
		// reading them loads its tables.
		if (certificates != null)
		{
			writer.AddByteItems(certificates);
		}

		if (dataSources != null)
		{
			writer.AddByteItems(dataSources);
		}

		if (cellReferences != null)
		{
			writer.AddByteItems(cellReferences);
		}

		writer.AddByteItems(reader.GetEntries());
		stream.Dispose();
		return sink;
	}

	private static Chain ToChain(cvz sequence)
	{
		// A missing sequence yields null, so a chain field can be null and is handed to
		// MemberNameMap in that state.
		if (sequence != null)
		{
			return Chain.bboa((object)sequence);
		}

		return null;
	}
}
