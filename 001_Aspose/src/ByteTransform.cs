internal abstract partial class ByteTransform
{
	/// <summary>
	/// Each transform takes a source buffer and fills a destination buffer. The variants differ
	/// only in the offset and length given.
	/// </summary>
	internal abstract void TransformWithOffset(byte[] source, byte[] destination, int offset);

	internal abstract void TransformBuffer(byte[] source, byte[] destination);

	internal abstract void TransformRange(byte[] source, byte[] destination, int offset, int length);

	protected ByteTransform()
	{
	}

	internal sealed partial class StandardByteTransform : ByteTransform
	{
		private readonly CipherTwo secondCipher;

		private readonly CipherOne firstCipher;

		private readonly BlockEngine blockEngine;

		protected internal StandardByteTransform()
		{
			// The ciphers and the block engine are created once per transform and kept for its
			// whole life.
			secondCipher = new CipherTwo();
			firstCipher = new CipherOne();
			blockEngine = new BlockEngine(ConfigSource.thz());
		}
	}

	protected internal sealed partial class WideByteTransform : ByteTransform
	{
		private readonly BufferWriter smallWriter;

		private readonly BufferWriter largeWriter;

		private readonly IBlockStream digest;

		internal WideByteTransform()
		{
			// The writers are given 256 and 512 here. The digest is built with 128.
			digest = new SizedDigest(128);
			smallWriter = new BufferWriter(256);
			largeWriter = new BufferWriter(512);
		}
	}
}
