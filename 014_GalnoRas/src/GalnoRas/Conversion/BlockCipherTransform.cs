/*
 * Block transform whose block sizes come from the bit length of the modulus in the parameters. On
 * first use it builds the inner transform lazily under a lock. If a call fails on a transform
 * marked as fallback, that transform is disposed and replaced by the primary managed processor,
 * and the call is retried once. All replacements of the shared state object go through syncRoot.
 */
using System;
using System.Security.Cryptography;

namespace GalnoRas.Conversion
{
    internal sealed class BlockCipherTransform : CryptoTransform, IDisposable
    {
        private readonly CipherParameters parameters;
        private readonly bool encrypting;
        private readonly bool managedOnly;
        /// <summary>
        /// Bytes accepted per block. Encryption takes one byte less than it emits, and decryption
        /// the reverse.
        /// </summary>
        private readonly int inputBlockSize;
        private readonly int outputBlockSize;
        /// <summary>
        /// Holds the current inner transform. Each swap replaces the whole object, so a caller that
        /// copied the reference keeps a consistent pair of transform and flag.
        /// </summary>
        private TransformState state;
        private bool initialized;
        private readonly object syncRoot = new object();

        public BlockCipherTransform(bool a, CipherParameters b, bool c = false)
        {
            encrypting = a;
            parameters = b;
            managedOnly = c;
            managedOnly = true;
            int bitLength = b.GetModulus().GetBitLength();
            inputBlockSize = ComputeInputBlockSize(bitLength, a);
            outputBlockSize = ComputeOutputBlockSize(bitLength, a);
        }

        public bool IsEncrypting()
        {
            return encrypting;
        }

        public int InputBlockSize
        {
            get { return inputBlockSize; }
        }

        public int OutputBlockSize
        {
            get { return outputBlockSize; }
        }

        /// <summary>
        /// For n = 2048, encrypting gives (2047)/8 = 255 bytes, whose at most 2040 bits stay below
        /// the modulus length. Decrypting gives (2055)/8 = 256 bytes, a full modulus-sized block.
        /// </summary>
        private static int ComputeInputBlockSize(int n, bool b)
        {
            if (!b)
            {
                return (n + 7) / 8;
            }

            return (n - 1) / 8;
        }

        /// <summary>
        /// Mirror of ComputeInputBlockSize: for n = 2048, encrypting emits 256 bytes and decrypting
        /// emits 255.
        /// </summary>
        private static int ComputeOutputBlockSize(int n, bool b)
        {
            if (!b)
            {
                return (n - 1) / 8;
            }

            return (n + 7) / 8;
        }

        /// <summary>
        /// The state is copied before the call so the catch sees the transform that actually
        /// failed. Only failures of a fallback transform are retried, once, on the primary.
        /// Exceptions from the primary propagate unchanged.
        /// </summary>
        public int TransformBlock(byte[] a, int b, int c, byte[] d, int e, RandomNumberGenerator f)
        {
            EnsureInitialized();
            TransformState current = state;
            try
            {
                return current.transform.TransformBlock(a, b, c,
                    d, e, f);
            }
            catch (Exception)
                when (current.isFallback)
            {
                SwitchToPrimary();
                current = state;
                return current.transform.TransformBlock(a, b, c, d, e, f);
            }
        }

        /// <summary>
        /// Rechecks under the lock, so when several threads fail at once only the first one
        /// replaces the transform. The others return and retry on the new state. Errors while
        /// disposing the old transform are swallowed so the switch still completes.
        /// </summary>
        private void SwitchToPrimary()
        {
            lock (syncRoot)
            {
                var current = state;
                if (!current.isFallback)
                {
                    return;
                }
                try
                {
                    (current.transform as IDisposable)?.Dispose();
                }
                catch
                {
                }
                var primary = CreatePrimaryTransform(encrypting, parameters);
                if (primary == null)
                {
                    throw new InvalidOperationException();
                }
                state = new TransformState
                {
                    isFallback = false,
                    transform = primary
                };
            }
        }

        /// <summary>
        /// Double-checked initialization: the unlocked test skips the lock once ready, and the
        /// locked test stops a second thread from building another transform.
        /// </summary>
        private void EnsureInitialized()
        {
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
                
                CryptoTransform transform;
                // When native use is allowed and the native factory returns a transform, it is
                // stored as fallback. Otherwise the primary processor is used.
                if (!managedOnly)
                {
                    if ((transform = CreateNativeTransform(encrypting, parameters)) != null)
                    {
                        state = new TransformState { isFallback = true, transform = transform };
                        initialized = true;
                        return;
                    }
                }
                transform = CreatePrimaryTransform(encrypting, parameters);
                if (transform == null)
                {
                    throw new InvalidOperationException();
                }
                
                state = new TransformState { isFallback = false, transform = transform };
                initialized = true;
            }
        }

        protected CryptoTransform CreatePrimaryTransform(bool a,CipherParameters b)
        {
            return new CryptoStreamProcessor(a, b);
        }

        protected CryptoTransform CreateNativeTransform(bool a, CipherParameters b)
        {
            return NativeEncryptor.Create(a, b);
        }

        /// <summary>
        /// Disposes the current inner transform and clears the state only when that transform is
        /// disposable.
        /// </summary>
        public void Dispose()
        {
            var disposable = state?.transform as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
                state = null;
            }
        }

        /// <summary>
        /// isFallback marks the transform that came from the native factory. The retry filter in
        /// TransformBlock checks it.
        /// </summary>
        private sealed class TransformState
        {
            public bool isFallback;
            public CryptoTransform transform;
        }
    }
}
