/*
 * Encrypts a stream of entry data. A key is derived from the entry name, and each stored record is
 * turned into recipient content with that key. Several layered writers are then nested: the outer
 * wrapper, an envelope holding the header and record items, and a content section holding the
 * identifier and algorithm. Under these sit a compressing buffered stream and a cipher stream. The
 * caller writes plaintext into the returned EntryWriterStream, and disposing it finishes the
 * layers from the inside out.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class EncryptedEntryWriter : RecordCollectionBase
{
	private int compressionLevel;

	private bool useDataDescriptor;

	public EncryptedEntryWriter()
	{
	}

	public EncryptedEntryWriter(RandomSource3 c)
		: base(c)
	{
	}

	public void SetCompressionLevel(int c)
	{
		compressionLevel = c;
	}

	public void SetUseDataDescriptor(bool c)
	{
		useDataDescriptor = c;
	}

	private Stream OpenEntryWriteCore(Stream c, string e, KeyGeneratorBase g)
	{
		// The bytes from the generator and the entry name together produce the key that every
		// record's Handle call receives.
		byte[] i = g.bvyp();
		ByteBuffer9 key = KeyConverter2.akhe(e, i);
		Asn1Vector v;
		WritableContent x = CreateOperand(e, i);
		FunctionWrapper y = CreateOperandFromStore(e, key, x, out var ca);
		v = new Asn1Vector(records.Count);
		foreach (FactoryBase2 item in records)
		{
			try
			{
				// Each record adds one item to v, so v ends up with records.Count entries in
				// record order.
				v.aguv((WritableContent)item.Handle(key, workbookContext));
			}
			catch (CustomException ex24)
			{
				// Record failures are rethrown as ProcessingException7 with the original exception
				// kept as the inner exception, like the stream-building failures below.
				throw new ProcessingException7(StringTable.xjd(-301788011), ex24);
			}
			catch (RenderException2 ex25)
			{
				throw new ProcessingException7(StringTable.xjd(-301787922), ex25);
			}
		}
		return CreateEncryptedStream(Defaults.busj, c, y, ca, v);
	}

	private Stream CreateEncryptedStream(ObjectIdentifier c, Stream e, FunctionWrapper g, CipherParameters i, Asn1Vector o)
	{
		try
		{
			PrefetchStream outerWriter = new PrefetchStream(e);
			outerWriter.WriteTo(Defaults.busl);
			PairExpression pair = secondaryStyle?.auvt();
			// Each writer is built on the stream of the writer before it, so the order of these
			// WriteTo calls is the order of bytes in the output.
			PrefetchStream envelopeWriter = new PrefetchStream(outerWriter.GetStream(), 0, true);
			envelopeWriter.WriteTo(BuildHeader(pair, o));
			ConversionHelpers.AddDntItem(envelopeWriter, pair);
			ConversionHelpers.AddCnbItems(envelopeWriter, o, useDataDescriptor);
			PrefetchStream contentWriter = new PrefetchStream(envelopeWriter.GetStream());
			contentWriter.WriteTo((BinaryObject)c);
			contentWriter.WriteTo((WritableContent)g);
			BufferedWriterStream bufferedStream = new BufferedWriterStream(contentWriter.GetStream(), 0, false);
			// compressionLevel is applied here, between the content writer and the cipher stream.
			Stream stream = bufferedStream.CreateStream(compressionLevel);
			ICompressionEngine engine = PartFactory.brls(g.GetExpression());
			engine.Configure(true, (CipherParameters)new CipherAlgorithm(i, workbookContext));
			ewf cipherStream = new ewf(stream, null, engine);
			return new EntryWriterStream(this, cipherStream, outerWriter, envelopeWriter, contentWriter, bufferedStream);
		}
		catch (EncodeException ex)
		{
			throw new ProcessingException7(StringTable.xjd(-301787272), ex);
		}
		catch (CustomException ex2)
		{
			throw new ProcessingException7(StringTable.xjd(-301787302), ex2);
		}
		catch (IOException ex3)
		{
			throw new ProcessingException7(StringTable.xjd(-301787324), ex3);
		}
	}

	public Stream OpenEntryWrite(Stream c, string e)
	{
		KeyGeneratorBase generator = PivotSourceCodes.CreateRecordFromName(e);
		// The RecordBase3 gets its second argument from the generator's own bvyn(), while
		// OpenEntryWriteWithLevel passes the caller's g instead.
		generator.bvyo(new RecordBase3(workbookContext, generator.bvyn()));
		return OpenEntryWriteCore(c, e, generator);
	}

	public Stream OpenEntryWriteWithLevel(Stream c, string e, int g)
	{
		KeyGeneratorBase generator = PivotSourceCodes.CreateRecordFromName(e);
		generator.bvyo(new RecordBase3(workbookContext, g));
		return OpenEntryWriteCore(c, e, generator);
	}

	private Asn1Integer BuildHeader(PairExpression c, Asn1Vector e)
	{
		PointSeries p = PointSeries.Create((IReadOnlyCollection<WritableContent>)e);
		Chain fallback = null;
		if (primaryStyle != null)
		{
			// The fallback is PointSeries.Empty only when primaryStyle is set, and null otherwise.
			fallback = PointSeries.Empty;
		}
		return Asn1Integer.axft(FormulaExpression.Evaluate(c, p, fallback));
	}

	private sealed class EntryWriterStream : WriteOnlyStream
	{
		private readonly RecordCollectionBase owner;

		private readonly ewf cipherStream;

		private readonly PrefetchStream outerWriter;

		private readonly PrefetchStream envelopeWriter;

		private readonly PrefetchStream contentWriter;

		private readonly BufferedWriterStream bufferedStream;

		public EntryWriterStream(RecordCollectionBase c, ewf e, PrefetchStream g, PrefetchStream i, PrefetchStream o, BufferedWriterStream v)
		{
			owner = c;
			cipherStream = e;
			outerWriter = g;
			envelopeWriter = i;
			contentWriter = o;
			bufferedStream = v;
		}

		public override void Write(byte[] c, int e, int g)
		{
			cipherStream.Write(c, e, g);
		}

		public override void WriteByte(byte c)
		{
			cipherStream.WriteByte(c);
		}

		protected override void Dispose(bool c)
		{
			if (c)
			{
				// Inner streams are disposed before outer ones, so each layer flushes its data
				// before the layer around it closes.
				cipherStream.Dispose();
				bufferedStream.Dispose();
				contentWriter.Dispose();
				if (owner.primaryStyle != null)
				{
					// When primaryStyle is set, its attributes are written as tagged item 1, after
					// the content and before the envelope closes.
					Chain attributes = Converter2.bywz((IReadOnlyCollection<WritableContent>)owner.primaryStyle.ahhh(new Dictionary<AttributeId, object>()));
					envelopeWriter.WriteTo(new TaggedObject(false, 1, (WritableContent)attributes));
				}
				envelopeWriter.Dispose();
				outerWriter.Dispose();
			}
			base.Dispose(c);
		}
	}
}
