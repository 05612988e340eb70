/*
 * Wraps a block transform that is chosen lazily on the first ProcessBlock call. If forcePrimary is
 * false and CreateFallback yields a transform, that transform is used; otherwise a CipherAdapter
 * is built. An exception thrown by a fallback transform makes the wrapper dispose it, switch
 * permanently to the primary one under a lock and retry the same call once. Input and output block
 * sizes are fixed at construction from the bit count that keyPair.GetFirst().mnl() returns.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;

namespace Aspose.Diagram
{
    internal sealed class FallbackTransform : IBlockTransform, IDisposable
    {
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private readonly FlaggedPair pair;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private readonly bool forward;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private readonly bool forcePrimary;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private readonly int inputBlockSize;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private readonly int outputBlockSize;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private FallbackTransform.Slot current;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private bool initialized;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        private readonly object syncRoot  = new object ();

        /// <summary>
        /// The block sizes are computed here once and never change, even after a switch from
        /// fallback to primary.
        /// </summary>
        public FallbackTransform (bool isForward , FlaggedPair keyPair , bool primaryRequested = false)
        {
            forward = isForward;
            pair = keyPair;
            forcePrimary = (true);
            int v = keyPair.GetFirst ().mnl ();
            inputBlockSize = GetInputSize (v , isForward);
            outputBlockSize = GetOutputSize (v , isForward);
        }

        public bool IsForward ()
        {
            return forward;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int ProcessBlock ()
        {
            return inputBlockSize;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetBlockSize ()
        {
            return outputBlockSize;
        }

        /// <summary>
        /// Forward rounds the bit count down after subtracting one, while reverse rounds up to
        /// whole bytes. For 2048 bits, forward gives (2047)/8 = 255 and reverse gives (2055)/8 =
        /// 256.
        /// </summary>
        private static int GetInputSize (int bits , bool isForward)
        {
            if ( !isForward)
            {
                return (bits + 7) / 8;
            }
            return (bits - 1) / 8;
        }

        /// <summary>
        /// This mirrors GetInputSize, so one direction's input size is the other direction's output
        /// size. For 2048 bits, forward output is 256 and reverse output is 255.
        /// </summary>
        private static int GetOutputSize (int bits , bool isForward)
        {
            if ( !isForward)
            {
                return (bits - 1) / 8;
            }
            return (bits + 7) / 8;
        }

        /// <summary>
        /// The slot is read into a local so the catch filter checks the flag of the transform that
        /// actually threw, not one that another thread installed meanwhile.
        /// </summary>
        public int ProcessBlock (byte[] input , int inputOffset , int length , byte[] output , int outputOffset , RandomNumberGenerator random)
        {
            EnsureInitialized ();
            FallbackTransform.Slot argument = current;
            try
            {
                return argument.Transform.ProcessBlock (input , inputOffset , length , output , outputOffset , random);
            }
            catch
                when (argument.IsFallback)
            {
                // The retry uses the same buffers, offsets and random source, and it reads current
                // again because SwitchToPrimary has replaced it.
                SwitchToPrimary ();
                argument = current;
                return argument.Transform.ProcessBlock (input , inputOffset , length , output , outputOffset , random);
            }
        }

        /// <summary>
        /// If another thread has already switched, the method returns early and the caller then
        /// reads that thread's primary slot.
        /// </summary>
        private void SwitchToPrimary ()
        {
            lock (syncRoot)
            {
                FallbackTransform.Slot argument = current;
                if ( !argument.IsFallback)
                {
                    return;
                }
                // Errors from disposing the discarded transform are swallowed so they cannot stop
                // the switch.
                try
                {
                    (argument.Transform as IDisposable)?.Dispose ();
                }
                catch
                {
                }
                IBlockTransform transform = ( CreatePrimary (forward , pair));
                if (transform == null)
                {
                    throw new InvalidOperationException ();
                }
                // A new Slot object replaces the old one as a whole, so readers never see a flag
                // paired with the wrong transform.
                current = (new FallbackTransform.Slot ()
                {
                    IsFallback = ( false),
                    Transform = ( transform)
                }
                );
            }
        }

        /// <summary>
        /// This uses double-checked locking: the unlocked test skips the lock once set up, and the
        /// second test inside the lock stops two threads from both creating a transform.
        /// </summary>
        private void EnsureInitialized ()
        {
            if ( !initialized)
            {
                lock (syncRoot)
                {
                    if ( !initialized)
                    {
                        IBlockTransform transform;
                        if ( !forcePrimary && (transform = ( CreateFallback (forward , pair))) != null)
                        {
                            current = (new FallbackTransform.Slot ()
                            {
                                IsFallback = ( true),
                                Transform = ( transform)
                            }
                            );
                        }
                        else
                        {
                            transform = ( CreatePrimary (forward , pair));
                            if (transform == null)
                            {
                                throw new InvalidOperationException ();
                            }
                            current = (new FallbackTransform.Slot ()
                            {
                                IsFallback = ( false),
                                Transform = ( transform)
                            }
                            );
                        }
                        // The flag is set only after current has been assigned, so a thread that
                        // sees it true finds a slot ready.
                        initialized = ( true);
                    }
                }
            }
        }

        protected  IBlockTransform CreatePrimary (bool isForward , FlaggedPair keyPair)
        {
            return new CipherAdapter (isForward , keyPair);
        }

        protected IBlockTransform CreateFallback (bool isForward , FlaggedPair keyPair)
        {
            return Transforms.idf (isForward , keyPair);
        }

        /// <summary>
        /// current is cleared only when the transform is disposable; a transform that is not
        /// disposable stays in place.
        /// </summary>
        public void Dispose ()
        {
            IDisposable disposable = current?.Transform as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose ();
                current = null;
            }
        }

        /// <summary>
        /// This pairs the active transform with whether it came from CreateFallback, which decides
        /// whether its failures trigger a switch.
        /// </summary>
        private sealed class Slot
        {
            public bool IsFallback;

            public IBlockTransform Transform;

            public Slot ()
            {
            }
        }
    }
}
