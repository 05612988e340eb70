/*
 * Converts between byte arrays and points or references on the curve of an encoder chosen from a
 * descriptor's id, and creates blocks and generators through the host factory. The constructor
 * resolves the encoder once and throws if the id is unsupported. Deserialize, Load and
 * CreateWriter all use that encoder.
 */
using System;
using System.IO;

    internal sealed class PackageContentCodec : IDefaultsProvider
    {
        protected readonly CryptoFactory2 Host;
        protected readonly IdBox Descriptor;
        protected readonly EcDomain2 Encoder;

        public PackageContentCodec(CryptoFactory2 host, IdBox descriptor)
        {
            this.Host = host;
            this.Descriptor = descriptor;
            this.Encoder = GetEncoder(descriptor);
        }

		public static EncryptedBlock EncodeToBlob(CryptoFactory2 host, EcDomain domain, NamedReference reference)
		{
			ValueSourceBinder binder = new ValueSourceBinder();
			binder.Bind(domain);
			// The buffer length is the binder's item count after Bind, and WriteData writes into
			// it from offset 0.
			byte[] data = new byte[binder.ItemCount()];
			binder.WriteData(reference, data, 0);
			return host.CreateKeyMaterial(data);
		}

        public static EcDomain2 GetEncoder(IdBox descriptor)
        {
            return FindEncoder(descriptor.GetId()) ?? throw new ArgumentException(StringTable.GetString(-301607757), StringTable.GetString(-301607792));
        }

        public static EcDomain2 FindEncoder(int id)
        {
            // Unsupported ids give null here; GetEncoder turns that null into an
            // ArgumentException.
            if (!EncoderRegistry.IsSupported(id))
                return null;

            return EcDomain2.FromName(EncoderRegistry.GetName(id));
        }

        public EncryptedBlock Serialize(EcDomain domain, NamedReference reference)
        {
            return EncodeToBlob( Host, domain, reference );
        }

        public Content Defaults()
        {
            return new DefaultContent( this );
        }

        public IPoint Deserialize(byte[] data)
        {
            return Encoder.GetCurve().DecodePoint(data);
        }

        public NamedReference Load(byte[] data)
        {
            // IOExceptions pass through unchanged; any other failure while decoding is wrapped in
            // a ShortCodeException with code 47.
            try
            {
                return new NamedReference(Deserialize(data), Encoder);
            }
			catch (IOException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ShortCodeException(47, e);
			}
        }

        public byte[] SerializeBundle(IPoint point)
        {
            return point.GetEncoded(false);
        }

        public byte[] SerializeBlock(NamedReference reference)
        {
            return SerializeBundle(reference.GetReference());
        }

        public OperandPair CreateWriter()
        {
            EcKeyPairGenerator2 generator = new EcKeyPairGenerator2();
            // The generator is scoped to this codec's encoder and the host's random source.
            generator.SetScope(new EcKeyParameters(Encoder, Host.RandomSource()));
            return generator.Scope();
        }
    }
