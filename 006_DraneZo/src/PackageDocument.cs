internal sealed partial class PackageDocument : ReportBuilder
{
	/// <summary>
	/// Created empty in Initialize. The shown code reaches it only through the id getter and
	/// setter.
	/// </summary>
	internal ResourceKeyProvider Relationships;
	internal PagerRenderer CoreProperties;
	public NamedFieldValue Resources;

	/// <summary>
	/// The base class receives a null handle. Initialize loads content only when at least one
	/// argument is non-null.
	/// </summary>
	public PackageDocument(string inputString, ByteBuffer toUnicode, ItemCollection22 encoding) : base((Handle3)null)
	{
		Initialize(this, inputString, toUnicode, encoding);
	}

	protected static void Initialize(PackageDocument t, string inputString, ByteBuffer toUnicode, ItemCollection22 encoding)
	{
		ReportBuilder.InitializeMembers(t);
		t.CoreProperties = new PagerRenderer();
		// The binding wraps the instance created on the previous line. If the id setter later
		// replaces CoreProperties, the binding still points at this first instance.
		t.CorePropertiesBinding = new DelegatingVisitor(t.CoreProperties);
		t.Relationships = new ResourceKeyProvider();
		t.Resources = new NamedFieldValue();
		// With all three arguments null, the document keeps the empty parts created above.
		if (inputString != null || toUnicode != null || encoding != null)
			t.LoadFrom(inputString, toUnicode, encoding);
	}

	public string GetCoreTitle()
	{
		return CoreProperties.__n350ae936131797b7ded8e32c();
	}

	/// <summary>
	/// Calls the same reader as GetCoreTitle, but on CoreProperties.Preferences instead of
	/// CoreProperties.
	/// </summary>
	public string GetDocumentTitle()
	{
		return CoreProperties.Preferences.__n350ae936131797b7ded8e32c();
	}

	public NamedFieldValue GetResources()
	{
		return Resources;
	}

	/// <summary>
	/// The sources are tried in order: path, then buffer, then collection. Only the first non-null
	/// one is used. With all three null, the last branch is reached with a null encoding, so
	/// callers must supply at least one.
	/// </summary>
	public void LoadFrom(string inputString, ByteBuffer toUnicode, ItemCollection22 encoding)
	{
		ListenerRegistry<object> entries;
		if (inputString != null)
		{
			FileStreamWrapper input = FileHelper.OpenRead(inputString, default(OptionalValue<bool>));
			// The finally block releases the file stream even when Parse throws.
			try
			{
				entries = ZipArchiveReader.Parse(input);
			}
			finally
			{
				input.__n76f86f6dfd3c3732cdecb2c3();
			}
		}
		else if (toUnicode != null)
		{
			entries = ZipArchiveReader.Parse(new BufferStream2(toUnicode, default(OptionalValue<int>), default(OptionalValue<int>)));
		}
		else
		{
			entries = encoding.__n67583febef0deb1c0b96ffae(false);
		}

		// Walks the entry list by hand. The next node is fetched before the current entry is
		// processed.
		LinkedNode4<object> node = entries.anpc;
		while (node != null)
		{
			object o = node.Value;
			node = node.Next;
			object e = o;
			// Reads each entry's name through the StringOps helpers and turns it into a string
			// that is compared with the three decoded part names below.
			string op = StringOps.ahhb(StringOps.ahgg(e, StringDecoder2.DecodeString(1580697451), 1648581351, true));
			// Bytes are extracted for every entry, including entries that match no name.
			ByteBuffer toUni = ZipArchiveReader.ApplyRecord(e);

			// Unmatched entries are ignored. A name that appears more than once loads its part
			// again, in list order.
			if (op == StringDecoder2.DecodeString(1579397025))
				CoreProperties.__ne441fca3a692f6ccb899eb92(toUni);
			else if (op == StringDecoder2.DecodeString(1579396621))
				CoreProperties.Preferences.__ne441fca3a692f6ccb899eb92(toUni);
			else if (op == StringDecoder2.DecodeString(1579396628))
				Resources.__ne441fca3a692f6ccb899eb92(toUni);
		}
	}

	/// <summary>
	/// Builds an archive in memory from the parts returned for the given options, filtered with the
	/// inherited isEnabled flag, and returns the resulting bytes.
	/// </summary>
	public ByteBuffer OpenPart(RenderOptions7 options)
	{
		ChunkBuffer buffer = new ChunkBuffer();
		ZipArchiveWriter writer = new ZipArchiveWriter(buffer);
		ItemCollection22 parts = __n99730b7d8c4de4a8e3afd64d(options);
		writer.WriteEntries(parts.__n67583febef0deb1c0b96ffae(isEnabled));
		__n76f86f6dfd3c3732cdecb2c3();
		return buffer.ToBuffer();
	}

	/// <summary>
	/// The body is empty, so the calls from OpenPart and Invoke have no effect here.
	/// </summary>
	public void __n76f86f6dfd3c3732cdecb2c3()
	{
	}

	/// <summary>
	/// Replaces whole parts by id. A value of the wrong type throws on the cast.
	/// </summary>
	public override object __nded4f19be9a3bc56d01cb514(string name, int id, object defaultValue, bool flag)
	{
		switch (id)
		{
			case 366143010:
				Resources = (NamedFieldValue)defaultValue;
				return defaultValue;

			case 454225691:
				CoreProperties = (PagerRenderer)defaultValue;
				return defaultValue;

			case 918510527:
				Relationships = (ResourceKeyProvider)defaultValue;
				return defaultValue;

			default:
				return base.__nded4f19be9a3bc56d01cb514(name, id, defaultValue, flag);
		}
	}

	/// <summary>
	/// Seven ids return bindings that Invoke handles. The field ids and 1248287298 return values
	/// directly.
	/// </summary>
	public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
			case 340545364:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579395550), id);

			case 366143010:
				return Resources;

			case 454225691:
				return CoreProperties;

			case 803639430:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579395556), id);

			case 918510527:
				return Relationships;

			case 988727819:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579395535), id);

			case 1214453688:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580917258), id);

			case 1236534218:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580440014), id);

			case 1238895540:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579440307), id);

			case 1248287298:
				return GetResources();

			case 1842537900:
				return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579395366), id);

			default:
				return base.GetFlags(name, id, flag1, flag2, flag3);
		}
	}

	public override object Invoke(string name, int id, object[] args)
	{
		switch (id)
		{
			case 340545364:
				return GetDocumentTitle();

			case 803639430:
				return GetCoreTitle();

			case 988727819:
				return GetResources();

			case 1214453688:
				__n76f86f6dfd3c3732cdecb2c3();
				return null;

			case 1236534218:
				// Missing trailing arguments count as null. When all three are null nothing is
				// loaded, which is unlike calling LoadFrom directly.
				string loadPath = StringOps.ahhb(args.Length != 0 ? args[0] : null);
				ByteBuffer loadBuffer = (ByteBuffer)(args.Length > 1 ? args[1] : null);
				ItemCollection22 loadItems = (ItemCollection22)(args.Length > 2 ? args[2] : null);
				if (loadPath != null || loadBuffer != null || loadItems != null)
					LoadFrom(loadPath, loadBuffer, loadItems);
				return null;

			case 1238895540:
				// Requires at least one argument of type RenderOptions7.
				return OpenPart((RenderOptions7)args[0]);

			case 1842537900:
				return __n99730b7d8c4de4a8e3afd64d((RenderOptions7)args[0]);

			default:
				return base.Invoke(name, id, args);
		}
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.DecodeString(1580713471));
		names.Add(StringDecoder2.DecodeString(1580720089));
		names.Add(StringDecoder2.DecodeString(1579395571));
		names.Add(StringDecoder2.DecodeString(1579437325));
		base.SetHandler(names);
	}
}
