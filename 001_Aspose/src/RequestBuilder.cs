/*
 * Fluent builder that holds a random source, a reader factory, an optional initial vector and
 * block and chunk sizes, both 256 by default. The With methods change this instance and return it,
 * so they must run before a Create call to take effect. Each Create call builds a dhi from the
 * random source, a reader the factory makes for chunkSize, and one of three nested handlers that
 * only store the key, the vector and blockSize.
 */
using System;

internal sealed class RequestBuilder
{
	/// <summary>
	/// Uses QueryFactory.Create() as the random source and passes false as the flag.
	/// </summary>
	public RequestBuilder() : this(QueryFactory.Create(), false)
	{
	}

	private readonly RandomSource3 random;

	private readonly IIndexedReader readerFactory;

	private byte[] initialVector;

	private int blockSize = 256;

	private int chunkSize = 256;

	public RequestBuilder(RandomSource3 random, bool flag)
	{
		if (random == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301844603));
		}
		this.random = random;
		// The reader factory shares the same random source.
		this.readerFactory = new CursorFactory(random, flag);
	}

	public RequestBuilder(IIndexedReader readerFactory)
	{
		// On this path random stays null, and processors built later receive that null.
		this.random = null;
		this.readerFactory = readerFactory;
	}

	public RequestBuilder WithInitialVector(byte[] vector)
	{
		// Stores the array reference, so changes the caller makes to it afterwards are seen by
		// later Create calls.
		this.initialVector = vector;
		return this;
	}

	public RequestBuilder WithBlockSize(int size)
	{
		this.blockSize = size;
		return this;
	}

	public RequestBuilder WithChunkSize(int size)
	{
		this.chunkSize = size;
		return this;
	}

	public dhi CreateArrayProcessor(IByteStream stream, byte[] key, bool flag)
	{
		// Sizes are read at call time, so later With calls affect only processors created
		// afterwards.
		return new dhi(this.random, this.readerFactory.GetReader(this.chunkSize), new RequestBuilder.ArrayBlockReader(stream, key, this.initialVector, this.blockSize), flag);
	}

	public dhi CreateStreamProcessor(BlockCipher2 cipher, int size, byte[] key, bool flag)
	{
		return new dhi(this.random, this.readerFactory.GetReader(this.chunkSize), new RequestBuilder.StreamBlockReader(cipher, size, key, this.initialVector, this.blockSize), flag);
	}

	public dhi CreateObjectProcessor(AlgorithmSpec spec, byte[] key, bool flag)
	{
		return new dhi(this.random, this.readerFactory.GetReader(this.chunkSize), new RequestBuilder.ObjectBlockReader(spec, key, this.initialVector, this.blockSize), flag);
	}

	private sealed class StreamBlockReader : IRequestHandler
	{
		private readonly BlockCipher2 cipher;

		private readonly int size;

		private readonly byte[] key;

		private readonly byte[] initialVector;

		private readonly int blockSize;

		public StreamBlockReader(BlockCipher2 cipher, int size, byte[] key, byte[] initialVector, int blockSize)
		{
			this.cipher = cipher;
			this.size = size;
			this.key = key;
			this.initialVector = initialVector;
			this.blockSize = blockSize;
		}
	}

	private sealed class ArrayBlockReader : IRequestHandler
	{
		private readonly IByteStream stream;

		private readonly byte[] key;

		private readonly byte[] initialVector;

		private readonly int blockSize;

		public ArrayBlockReader(IByteStream stream, byte[] key, byte[] initialVector, int blockSize)
		{
			this.stream = stream;
			this.key = key;
			this.initialVector = initialVector;
			this.blockSize = blockSize;
		}
	}

	private sealed class ObjectBlockReader : IRequestHandler
	{
		private readonly AlgorithmSpec spec;

		private readonly byte[] key;

		private readonly byte[] initialVector;

		private readonly int blockSize;

		public ObjectBlockReader(AlgorithmSpec spec, byte[] key, byte[] initialVector, int blockSize)
		{
			this.spec = spec;
			this.key = key;
			this.initialVector = initialVector;
			this.blockSize = blockSize;
		}
	}
}
