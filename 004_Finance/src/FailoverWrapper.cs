/*
 * Wraps a block transform over a BlindingContext. The constructor fixes the input and output block
 * sizes from the context's bit size, and the working IBlockTransform is created lazily on the
 * first TransformBlock call. EnsureInitialized chooses the native fallback only when managed-only
 * mode is off and the native factory returns a transform; otherwise it chooses the managed
 * BlockTransform. If a call on the fallback throws, SwitchToPrimary disposes it and installs the
 * managed transform for all later calls, and that call is retried once, while failures of the
 * managed transform propagate. State changes happen under syncRoot, and each change replaces the
 * whole ActiveSlot so a reader always sees a matching flag and transform.
 */
using System;
using System.Security.Cryptography;


	internal sealed class FailoverWrapper : IBlockTransform, System.IDisposable
	{
		private readonly BlindingContext context;

		private readonly bool forward;

		private readonly bool managedOnly;

		private readonly int blockSize;

		private readonly int outputSize;
		private ActiveSlot activeSlot;
		private bool initialized;

		private readonly object syncRoot = new object();

		public FailoverWrapper(bool offsetForPositiveModulus, BlindingContext sizeCalculator, bool useManagedOnly = false)
		{
			forward = offsetForPositiveModulus;
			context = sizeCalculator;
			managedOnly = useManagedOnly;
			//	这样构造的实例，会造成bug。 先屏蔽掉
			managedOnly = true;
			int sizeInBits = sizeCalculator.nnw().nxr();
			blockSize = ComputeBlockSize(sizeInBits, offsetForPositiveModulus);
			outputSize = ComputeOutputSize(sizeInBits, offsetForPositiveModulus);
		}

		public bool IsForward()
		{
			return forward;
		}

		public int GetBlockSize()
		{
			return blockSize;
		}

		public int GetOutputSize()
		{
			return outputSize;
		}

		/// <summary>
		/// The forward direction takes one byte less than the modulus width and emits the full
		/// width, and the other direction swaps the two: for 2048 bits the forward block is
		/// (2047)/8 = 255 and the output is (2055)/8 = 256.
		/// </summary>
		private static int ComputeBlockSize(int coefficientSizeInBits, bool positivModulus)
		{
			if (!positivModulus)
				return (coefficientSizeInBits + 7)/8;
			return (coefficientSizeInBits - 1)/8;
		}

		private static int ComputeOutputSize(int coefficientSizeInBits, bool positiveModulus)
		{
			if (!positiveModulus)
				return (coefficientSizeInBits - 1)/8;
			return (coefficientSizeInBits + 7)/8;
		}

		public int TransformBlock(byte[] input, int inOff, int inLen, byte[] output, int outOff, RandomNumberGenerator rng)
		{
			EnsureInitialized();
			// The slot reference is read once so the catch filter and the call use the same
			// transform, even if another thread switches slots meanwhile.
			ActiveSlot slot = activeSlot;

			try
			{
				return slot.transform.TransformBlock(input, inOff, inLen, output, outOff, rng);
			}
			catch when (slot.isFallback)
			{
				// The retry reuses the same arguments with whatever slot SwitchToPrimary left in
				// place.
				SwitchToPrimary();
				slot = activeSlot;
				return slot.transform.TransformBlock(input, inOff, inLen, output, outOff, rng);
			}
		}

		private void SwitchToPrimary()
		{
			lock (syncRoot)
			{
				ActiveSlot current = activeSlot;
				// Another thread may already have switched, in which case the primary is kept and
				// nothing is disposed.
				if (!current.isFallback)
				{
					return;
				}

				// Errors from disposing the fallback are swallowed so the switch to the primary
				// still happens.
				try
				{
					var disposable = current.transform as System.IDisposable;
					if (disposable != null)
						disposable.Dispose();
				}
				catch
				{
				}

				var primary = CreatePrimary(forward, context);
				if (primary == null)
					throw new InvalidOperationException();

				activeSlot = new ActiveSlot {isFallback = false, transform = primary};
			}
		}

		private void EnsureInitialized()
		{
			// Double-checked locking: the unlocked test skips the lock after the first call, and
			// the locked test stops two racing threads from both creating a transform.
			if (initialized)
			{
				return;
			}
			lock (syncRoot)
			{
				if (initialized)
				{
					return;
				}
				IBlockTransform transform;
				if (!managedOnly && null != (transform = CreateFallback(forward, context)))
				{
					activeSlot = new ActiveSlot {isFallback = true, transform = transform};
				}
				else
				{
					if (null == (transform = CreatePrimary(forward, context)))
						throw new InvalidOperationException();
					activeSlot = new ActiveSlot {isFallback = false, transform = transform};
				}

				initialized = true;
			}
		}

		private IBlockTransform CreatePrimary(bool offsetForPositiveModulus, BlindingContext sizeCalculator)
		{
			return new BlockTransform(offsetForPositiveModulus, sizeCalculator);
		}

		private IBlockTransform CreateFallback(bool offsetForPositiveModulus, BlindingContext sizeCalculator)
		{
			var decode = NativeBlockCipher.Create(offsetForPositiveModulus, sizeCalculator);
			return decode;
		}

		public void Dispose()
		{
			var disposable = activeSlot?.transform as System.IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
				activeSlot = null;
			}
		}

		private sealed class ActiveSlot
		{
			public bool isFallback;
			public IBlockTransform transform;
		}
	}
