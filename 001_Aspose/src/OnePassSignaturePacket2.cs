/// <summary>
/// Wraps a one-pass signature packet and feeds signed data into a channel built from the packet's
/// key and hash algorithms. Open must run before any write, because it creates that channel. With
/// signature type 1, bytes pass through line-ending canonicalisation so CR, LF and CRLF all reach
/// the channel as CRLF. WriteBlock adds a blob's signature data and returns the channel's TryWrite
/// result for the blob's computed signature.
/// </summary>
internal sealed class OnePassSignaturePacket2
	{
		// Fields
		private readonly OnePassSignaturePacket packet;
		private readonly int signatureType;
		private IBinaryChannel channel;
		private byte lastByte;

		// Constructors
		internal OnePassSignaturePacket2(BlockSource source)
			: this(OnePassSignaturePacket2.ToPacket(source.bxqz()))
		{
		}

		internal OnePassSignaturePacket2(OnePassSignaturePacket packet)
		{
			this.packet = packet;
			this.signatureType = packet.GetSignatureType();
		}

		// Methods
		private static OnePassSignaturePacket ToPacket(ContextBase2 context)
		{
			OnePassSignaturePacket result;
			// Any other context type is rejected with an IOException whose message ends in the
			// context's text, or in nothing when the context is null.
			if ((result = (context as OnePassSignaturePacket)) != null)
			{
				return result;
			}
			string description = context == null ? null : context.ToString();
			throw new System.IO.IOException(StringTable.xjd(-301780050) + description);
		}

		public void Open(RangeSpec range)
		{
			// Clears the CR memory so a CR left from an earlier run cannot swallow a leading LF.
			this.lastByte = 0;
			FlagOperand key = range.apre();
			try
			{
				this.channel = HashFactory.blwm(this.packet.GetKeyAlgorithm(), this.packet.GetHashAlgorithm(), key);
			}
			catch (System.Exception ex)
			{
				// Factory failures of every kind are wrapped here, while Configure failures are
				// wrapped only when they are CustomException.
				throw new ComputeException(StringTable.xjd(-301779045), ex);
			}
			try
			{
				this.channel.Configure(false, key);
			}
			catch (CustomException ex)
			{
				throw new ComputeException(StringTable.xjd(-301778946), ex);
			}
		}

		public void WriteByte(byte value)
		{
			if (this.signatureType == 1)
			{
				this.WriteCanonicalByte(value);
				return;
			}
			this.channel.WriteByte(value);
		}

		private void WriteCanonicalByte(byte value)
		{
			// Trace for a, CR, LF, b, LF: writes a, CR LF for the CR, nothing for the LF after it,
			// b, then CR LF for the lone LF.
			if (value == 13)
			{
				this.WriteLineEnding();
			}
			else if (value == 10)
			{
				if (this.lastByte != 13)
				{
					this.WriteLineEnding();
				}
			}
			else
			{
				this.channel.WriteByte(value);
			}
			this.lastByte = value;
		}

		private void WriteLineEnding()
		{
			this.channel.WriteByte(13);
			this.channel.WriteByte(10);
		}

		public void WriteBytes(byte[] bytes)
		{
			this.WriteRange(bytes, 0, bytes.Length);
		}

		public void WriteRange(byte[] bytes, int offset, int count)
		{
			if (this.signatureType == 1)
			{
				// Goes byte by byte so lastByte carries across calls: a CR ending one call and an
				// LF starting the next still give a single CRLF.
				int end = offset + count;
				for (int i = offset; i < end; i++)
				{
					this.WriteCanonicalByte(bytes[i]);
				}
				return;
			}
			this.channel.WriteBytes(bytes, offset, count);
		}

		public bool WriteBlock(SignedBlob blob)
		{
			// Signature data goes to the channel unchanged, without canonicalisation.
			byte[] array = blob.GetSignatureData();
			this.channel.WriteBytes(array, 0, array.Length);
			return this.channel.TryWrite(blob.ComputeSignature());
		}

		/// <summary>
		/// Returns the packet's key id.
		/// </summary>
		public long GetLength()
		{
			return this.packet.GetKeyId();
		}

		public int GetVersion()
		{
			return this.packet.GetSignatureType();
		}

		public HashKind GetStorage()
		{
			return this.packet.GetHashAlgorithm();
		}

		public BinaryKindTag GetSource()
		{
			return this.packet.GetKeyAlgorithm();
		}

		public byte[] ToBytes()
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			this.CopyFrom(memoryStream);
			return memoryStream.ToArray();
		}

		public void CopyFrom(System.IO.Stream stream)
		{
			this.packet.WriteContent(EncodingWriter.bbjf(stream));
		}
	}
