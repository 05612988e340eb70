/// <summary>
/// Makes a dictionary behave as a stream object by pairing it with a stream archive. Dictionary
/// calls go to the archive's dictionary. When a target composite is set, colour space, archive and
/// metadata calls go to that target instead. A handler registered on the archive marks this object
/// modified whenever the archive changes. The nested ObjectCodec writes the dictionary, a keyword,
/// CRLF, the archive bytes (encrypted if the reader is encrypted), CRLF and a closing keyword. Its
/// Deserialize and Read methods go the other way: they find the data by the length entry, fall back
/// to scanning for the closing keyword, and install a new archive.
/// </summary>
internal class StreamDictionary : ObjectBase, ICosObject, ICompositeList, IDictionaryNode, IPdfObject, INodeInfo, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, IPdfObject>>, global::System.Collections.IEnumerable
{
	/// <summary>
	/// Archive used while target is null; it carries this object's OnArchiveChanged registration.
	/// </summary>
	private IStreamArchive archive;

	/// <summary>
	/// Empty dictionary built in the constructor; CanParse(byte[]) asks it first.
	/// </summary>
	private readonly ICosObject innerObject;

	/// <summary>
	/// When non-null, colour space, archive and metadata calls are forwarded here, and the codec
	/// serializes it in place of this object; Deserialize and Read reset it to null.
	/// </summary>
	private ICompositeList target;

	/// <summary>
	/// Set only through SetHandle; GetMetadata3 prefers it over the target's value.
	/// </summary>
	private IListNode handle;

	/// <summary>
	/// The chained constructor runs first, so an empty archive is installed on this object while
	/// target is still null; after this line, archive calls are forwarded to a.
	/// </summary>
	internal StreamDictionary(ICompositeList a)
		: this((INodeInfo)a)
	{
		target = a;
	}

	internal StreamDictionary(INodeInfo a)
		: base(a)
	{
		ICosObject e = (ICosObject)PdfObjectFactory.CreateDictionary(a, null);
		// An empty archive with the NullMarker.None transform and zero bytes, so archive is never
		// null after construction.
		IStreamArchive i = PdfObjectFactory.CreateArchive(ObjectRegistry.GetTransform(NullMarker.None), PdfObjectFactory.CreateDictionary(a, null), new byte[0]);
		innerObject = e;
		SetPermissions(i);
	}

	/// <summary>
	/// Chains to install the default archive, then replaces it with b and registers the change
	/// handler on b; a null b throws ArgumentNullException.
	/// </summary>
	internal StreamDictionary(INodeInfo a, IStreamArchive b)
		: this(a)
	{
		if (b == null)
		{
			throw new global::System.ArgumentNullException(StringDecoder.Decode(-1297342906));
		}
		archive = b;
		archive.AddEntry(new ActionHandler2(OnArchiveChanged));
	}

	/// <summary>
	/// Every change event from the registered archive flags this object as modified.
	/// </summary>
	private void OnArchiveChanged()
	{
		SetModified(true);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override IListNode GetColorSpace()
	{
		if (HasTarget())
		{
			return target.GetColorSpace();
		}
		return base.GetColorSpace();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override void SetColorSpace(IListNode a)
	{
		if (HasTarget())
		{
			target.SetColorSpace(a);
		}
		else
		{
			base.SetColorSpace(a);
		}
	}

	private bool HasTarget()
	{
		return target != null;
	}

	public override IPdfObject GetClone()
	{
		// The base clone is taken first, then CopyReferences copies references into it using the
		// xref table's owner and 0.
		ICompositeList a = base.GetClone().AsComposite();
		PdfObjectFactory.CopyReferences((INodeInfo)this, XrefTable().GetOwner(), 0, (IPdfObject)a);
		return a;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override PdfTokenType GetStyle()
	{
		return PdfTokenType.Stream;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsReadOnly()
	{
		return true;
	}

	public override ICompositeList AsComposite()
	{
		return this;
	}

	public override IDictionaryNode GetParent()
	{
		return this;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public IStreamArchive GetPermissions()
	{
		if (HasTarget())
		{
			return target.GetPermissions();
		}
		return archive;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public void SetPermissions(IStreamArchive a)
	{
		// With a target, the call is forwarded and returns, so the local archive and modified flag
		// stay unchanged.
		if (HasTarget())
		{
			target.SetPermissions(a);
			return;
		}
		if (a == null)
		{
			throw new global::System.ArgumentException();
		}
		// The old archive is unregistered before the switch, so its later changes no longer mark
		// this object modified.
		if (archive != null)
		{
			archive.RemoveEntry(new ActionHandler2(OnArchiveChanged));
		}
		archive = a;
		archive.AddEntry(new ActionHandler2(OnArchiveChanged));
		// Replacing the archive always counts as a modification.
		SetModified(true);
	}

	protected override IPdfObject CreateDictionary()
	{
		return PdfObjectFactory.CreateComposite((INodeInfo)this);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public IStreamArchive GetItems2()
	{
		if (HasTarget())
		{
			return target.GetItems2();
		}
		return archive;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public IListNode GetMetadata3()
	{
		// The handle wins when set; with no handle and no target the result is null.
		if (handle != null || target == null)
		{
			return handle;
		}
		return target.GetMetadata3();
	}

	bool ICosObject.CanParse(ITextReader a)
	{
		return false;
	}

	bool ICosObject.CanParse(byte[] a)
	{
		// Bytes the inner dictionary rejects are still accepted when they match a decoded keyword.
		if (!innerObject.CanParse(a))
		{
			byte[] a2 = a;
			return ByteMatcher.Matches(a2, StringDecoder.Decode(-1297773216));
		}
		return true;
	}

	bool ICosObject.CanWrite(ContentWriter a)
	{
		return true;
	}

	PdfTokenType ICosObject.Kind()
	{
		return PdfTokenType.Stream;
	}

	/// <summary>
	/// All dictionary members below go through here, so they read and write the current archive's
	/// dictionary, which is the target's when a target is set.
	/// </summary>
	private IDictionaryNode GetEntries()
	{
		return GetItems2().GetDictionary();
	}

	public global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.KeyValuePair<string, IPdfObject>> GetEnumerator()
	{
		return GetEntries().GetEnumerator();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public global::System.Collections.Generic.ICollection<IPdfObject> GetValues()
	{
		return GetEntries().GetValues();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public global::System.Collections.Generic.Dictionary<string, IPdfObject>.KeyCollection GetKeys()
	{
		return GetEntries().GetKeys();
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public bool IsEmpty()
	{
		return GetEntries().IsEmpty();
	}

	IPdfObject IDictionaryNode.this[string a]
	{
		get
		{
			return GetEntries()[a];
		}
	}

	IPdfObject IDictionaryNode.this[INamedValue a]
	{
		get
		{
			return GetEntries()[a];
		}
	}

	public IPdfObject Get(string a)
	{
		return GetEntries().Get(a);
	}

	public IPdfObject Get(INamedValue a)
	{
		// Resolved by name, so it behaves exactly like the string overload.
		return Get(a.GetName());
	}

	public IPdfObject Get(INamedValue a, IPdfObject b, bool c)
	{
		return GetEntries().Get(a, b, c);
	}

	public IPdfObject Get(string a, IPdfObject b, bool c)
	{
		return GetEntries().Get(a, b, c);
	}

	public void SetItem(string a, IPdfObject b)
	{
		GetEntries().SetItem(a, b);
	}

	public void SetItemByKey(INamedValue a, IPdfObject b)
	{
		GetEntries().SetItemByKey(a, b);
	}

	public bool ContainsKey(string a)
	{
		return GetEntries().ContainsKey(a);
	}

	public bool ContainsKey(INamedValue a)
	{
		return GetEntries().ContainsKey(a);
	}

	public void AddByKey(INamedValue a, IPdfObject b)
	{
		GetEntries().AddByKey(a, b);
	}

	public void AddByName(string a, IPdfObject b)
	{
		GetEntries().AddByName(a, b);
	}

	public void Remove(string a)
	{
		GetEntries().Remove(a);
	}

	public void Remove(INamedValue a)
	{
		GetEntries().Remove(a);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public ICompositeList GetEnumerator2()
	{
		return GetEntries().GetEnumerator2();
	}

	public IPdfObject GetPath(params string[] a)
	{
		return GetEntries().GetPath(a);
	}

	public IPdfObject GetPathEnumerable(global::System.Collections.Generic.IEnumerable<string> a)
	{
		return GetEntries().GetPathEnumerable(a);
	}

	public global::System.Collections.Generic.List<global::System.Collections.Generic.List<string>> GetPaths(string a)
	{
		return GetEntries().GetPaths(a);
	}

	public override ISerializer2 GetMetadata()
	{
		// A new stateless codec is returned on each call.
		return new ObjectCodec();
	}

	global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	internal void SetHandle(IListNode a)
	{
		handle = a;
	}

	internal sealed class ObjectCodec : ISerializer2
	{
		public long Serialize(ContentWriter a, IPdfObject b)
		{
			return Write(a, b, true);
		}

		/// <summary>
		/// When c is true, the result is the writer position where the object starts; when c is
		/// false, the result is 0.
		/// </summary>
		public long Write(ContentWriter a, IPdfObject b, bool c)
		{
			ISerializer2 serializer = null;
			bool delegated = false;
			long num = 0L;
			try
			{
				serializer = PdfObjectFactory.GetDefaultSerializer();
				StreamDictionary dictionary = (StreamDictionary)b;
				// The delegated path pushes no filter, so the finally block skips PopFilter for
				// it.
				if (dictionary.HasTarget())
				{
					delegated = true;
					if (c)
					{
						num = serializer.Serialize(a, dictionary.target);
					}
					else
					{
						serializer.Serialize(a, dictionary.target);
					}
					return num;
				}
				// PrepareStream pushes the filter and fixes the length entry, and it must run
				// before the dictionary is serialized so the written dictionary holds the final
				// length.
				global::System.IO.Stream stream = PrepareStream(a, dictionary);
				if (c)
				{
					num = a.GetPosition();
				}
				serializer.Serialize(a, dictionary.archive.GetDictionary());
				a.Write(StringDecoder.Decode(-1297773216));
				a.Write('\r');
				a.Write('\n');
				int num2 = 0;
				// The buffer is capped at 4096 bytes. A 10,000-byte stream copies in chunks of
				// 4096, 4096 and 1808, while a 100-byte stream uses a 100-byte buffer. An empty
				// stream gets a zero-length buffer, Read returns 0, and the loop never runs.
				byte[] array = new byte[global::System.Math.Min(stream.Length, 4096L)];
				// Rewinds so the whole stream is written even if it was read before.
				stream.Seek(0L, global::System.IO.SeekOrigin.Begin);
				while ((num2 = stream.Read(array, 0, array.Length)) > 0)
				{
					a.Write(array, 0, num2);
				}
				a.Write('\r');
				a.Write('\n');
				a.Write(StringDecoder.Decode(-1297910532));
			}
			catch (global::System.InvalidCastException)
			{
				// A b that is not a StreamDictionary is reported as InvalidObjectException.
				throw new InvalidObjectException();
			}
			finally
			{
				if (!delegated)
				{
					a.GetReader().PopFilter();
				}
			}
			return num;
		}

		private global::System.IO.Stream PrepareStream(ContentWriter a, StreamDictionary b)
		{
			ContentFilter filter = PdfObjectFactory.CreateFilter(PdfTokenType.Stream);
			a.GetReader().PushFilter(filter);
			global::System.IO.Stream stream = b.GetItems2().OpenStream();
			// The length recorded below is measured on this possibly encrypted stream, so it
			// matches the bytes actually written.
			global::System.IO.Stream stream2 = ObjectResolver.IsEncrypted(a.GetReader()) ? b.EncryptionInfo().Encrypt(stream, b) : stream;
			IPdfObject length = b.GetItems2().GetDictionary().Get(StringDecoder.Decode(-1298136753));
			// A missing length entry is added as a number. The ContentStream dictionary is
			// unlocked only for the insert and relocked in the finally block, even if the insert
			// throws.
			if (length == null)
			{
				length = PdfObjectFactory.CreateNumber(stream2.Length);
				try
				{
					((ContentStream)b.GetItems2().GetDictionary()).SetLocked(false);
					b.GetItems2().GetDictionary().AddByName(StringDecoder.Decode(-1298136753), length);
				}
				finally
				{
					((ContentStream)b.GetItems2().GetDictionary()).SetLocked(true);
				}
			}
			else
			{
				// An existing entry, direct or referenced, is resolved and overwritten with the
				// exact length.
				ObjectResolver.Resolve(length).GetFilter().SetPrecise(stream2.Length);
			}
			return stream2;
		}

		public void Deserialize(ITextReader a, ref IPdfObject b)
		{
			StreamDictionary dictionary = null;
			ContentStream content = null;
			IPdfObject parsed = null;
			try
			{
				ContentFilter filter = PdfObjectFactory.CreateFilter(PdfTokenType.Stream);
				a.GetReader().PushFilter(filter);
				dictionary = (StreamDictionary)b;
				// Clearing target makes the later SetPermissions install the archive on this
				// object rather than forwarding it.
				dictionary.target = null;
				parsed = PdfObjectFactory.CreateDictionary((INodeInfo)dictionary, null);
				dictionary.SetLoading(true);
				parsed.SetColorSpace(dictionary.GetColorSpace());
				ContentSerializer.Instance().Deserialize(a, ref parsed);
				// If the parser already produced a stream object, it replaces b and nothing else
				// is read.
				if (parsed is StreamDictionary)
				{
					b = parsed;
					return;
				}
				content = parsed as ContentStream;
				content.SetLoading(true);
				try
				{
					IPdfObject transformKey = content.Get(StringDecoder.Decode(-1297996903));
					// A missing transform entry falls back to the NullMarker.None transform.
					IStreamTransform transform = (transformKey != null) ? ObjectRegistry.GetTransform(transformKey) : ObjectRegistry.GetTransform(NullMarker.None);
					IPdfObject lengthObject = content.Get(StringDecoder.Decode(-1298136753));
					double length = 0d;
					// The length is a direct number or a reference resolved through GetPrevious;
					// the reader position is restored afterwards because resolving may move it.
					// With neither, the length stays 0.
					INumericValue number = lengthObject as INumericValue;
					if (number != null)
					{
						length = number.GetInt();
					}
					else
					{
						IListNode reference = lengthObject as IListNode;
						if (reference != null)
						{
							long position = a.GetPosition();
							try
							{
								IPdfObject resolved = reference.GetPrevious();
								if (resolved != null)
								{
									length = resolved.GetFilter().GetInt();
								}
							}
							finally
							{
								a.Seek(position, global::System.IO.SeekOrigin.Begin);
							}
						}
					}
					// Skips whitespace, six positions and the line end, so start is the first data
					// byte.
					a.Skip();
					a.Seek(6L, global::System.IO.SeekOrigin.Current);
					a.SkipLineEnd();
					long start = a.GetPosition();
					StreamSlice slice = new StreamSlice(a.GetStream(), (long)length);
					a.Skip();
					// If the reader is not at the closing keyword, the data is rescanned from
					// start one byte at a time. The slice length becomes the measured distance:
					// for example, a declared length of 100 with the keyword found 120 bytes after
					// start gives a 120-byte slice.
					if (!a.StartsWith(StringDecoder.Decode(-1297910532)))
					{
						a.Seek(start, global::System.IO.SeekOrigin.Begin);
						while (!a.StartsWith(StringDecoder.Decode(-1297910532)) && !a.CanRead())
						{
							a.ReadByte();
						}
						slice.SetLength(a.GetPosition() - start);
					}
					// Moves nine positions past the closing keyword.
					a.Seek(9L, global::System.IO.SeekOrigin.Current);
					try
					{
						// The flag is false only when a specific entry exists with a specific
						// decoded value; in that case the data is materialized without decryption,
						// even in an encrypted document.
						bool flag = !content.ContainsKey(StringDecoder.Decode(-1297759484)) || !(content.Get(StringDecoder.Decode(-1297759484)).ToString() == StringDecoder.Decode(-1297342835));
						global::System.IO.Stream stream = (ObjectResolver.IsEncrypted(a.GetReader()) & flag) ? dictionary.EncryptionInfo().Decrypt(slice, dictionary) : slice.Materialize();
						dictionary.SetPermissions(PdfObjectFactory.CreateArchive(transform, (IDictionaryNode)content, stream));
					}
					catch (global::System.Exception ex2)
					{
						// Any failure while building the archive is wrapped in
						// ObjectParseException with the original as inner exception.
						throw new ObjectParseException(StringDecoder.Decode(-1297342824), ex2);
					}
				}
				finally
				{
					dictionary.SetLoading(false);
					content.SetLoading(false);
				}
			}
			catch (global::System.InvalidCastException ex)
			{
				throw new InvalidObjectException(ex);
			}
			finally
			{
				if (dictionary != null)
				{
					dictionary.SetLoading(false);
				}
				// Pops the filter pushed at the start, on every exit path.
				a.GetReader().PopFilter();
			}
		}

		/// <summary>
		/// Works like Deserialize but uses the already parsed dictionary c. It pops the reader's
		/// current filter and pushes the stream filter with no pop at the end, so the stream filter
		/// stays on the reader after returning.
		/// </summary>
		public void Read(ITextReader a, ref IPdfObject b, IDictionaryNode c)
		{
			StreamDictionary dictionary = null;
			ContentStream content = null;
			try
			{
				ContentFilter filter = PdfObjectFactory.CreateFilter(PdfTokenType.Stream);
				a.GetReader().PopFilter();
				a.GetReader().PushFilter(filter);
				dictionary = (StreamDictionary)b;
				dictionary.target = null;
				dictionary.SetLoading(true);
				// This object takes the colour space of c.
				dictionary.SetColorSpace(c.GetColorSpace());
				content = c as ContentStream;
				content.SetLoading(true);
				try
				{
					IPdfObject transformKey = content.Get(StringDecoder.Decode(-1297996903));
					// When the transform entry reports IsVisibleOnScreen and the next node of its
					// default colour space reports IsPrintable, the entry is dropped and the
					// NullMarker.None transform is used.
					if (transformKey != null && transformKey.IsVisibleOnScreen() && transformKey.GetDefaultColorSpace().GetNext().IsPrintable())
					{
						transformKey = null;
					}
					IStreamTransform transform = (transformKey == null) ? ObjectRegistry.GetTransform(NullMarker.None) : ObjectRegistry.GetTransform(transformKey);
					IPdfObject lengthObject = content.Get(StringDecoder.Decode(-1298136753));
					double length = 0d;
					INumericValue number = lengthObject as INumericValue;
					if (number != null)
					{
						length = number.GetInt();
					}
					else
					{
						IListNode reference = lengthObject as IListNode;
						if (reference != null)
						{
							long position = a.GetPosition();
							try
							{
								IPdfObject resolved = reference.GetPrevious();
								if (resolved != null)
								{
									// Unlike Deserialize, a null GetFilter result is checked and
									// leaves the length at 0.
									INumericValue resolvedNumber = resolved.GetFilter();
									if (resolvedNumber != null)
									{
										length = resolvedNumber.GetInt();
									}
								}
							}
							finally
							{
								a.Seek(position, global::System.IO.SeekOrigin.Begin);
							}
						}
					}
					a.Skip();
					a.Seek(6L, global::System.IO.SeekOrigin.Current);
					a.SkipLineEnd();
					long start = a.GetPosition();
					StreamSlice slice = new StreamSlice(a.GetStream(), (long)length);
					a.Skip();
					if (!a.StartsWith(StringDecoder.Decode(-1297910532)))
					{
						a.Seek(start, global::System.IO.SeekOrigin.Begin);
						while (!a.StartsWith(StringDecoder.Decode(-1297910532)) && !a.CanRead())
						{
							a.ReadByte();
						}
						slice.SetLength(a.GetPosition() - start);
					}
					a.Seek(9L, global::System.IO.SeekOrigin.Current);
					try
					{
						bool flag = !content.ContainsKey(StringDecoder.Decode(-1297759484)) || !(content.Get(StringDecoder.Decode(-1297759484)).ToString() == StringDecoder.Decode(-1297342835));
						global::System.IO.Stream stream = (ObjectResolver.IsEncrypted(a.GetReader()) & flag) ? dictionary.EncryptionInfo().Decrypt(slice, dictionary) : slice.Materialize();
						// The archive wraps c itself, so later dictionary edits on this object
						// change c.
						dictionary.SetPermissions(PdfObjectFactory.CreateArchive(transform, c, stream));
					}
					catch (global::System.Exception ex2)
					{
						throw new ObjectParseException(StringDecoder.Decode(-1297342824), ex2);
					}
				}
				finally
				{
					dictionary.SetLoading(false);
					content.SetLoading(false);
				}
			}
			catch (global::System.InvalidCastException ex)
			{
				throw new InvalidObjectException(ex);
			}
		}
	}
}
