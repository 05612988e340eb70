/*
 * Wraps a block transform of type iq behind a lazily created holder. The first TransformBlock call
 * builds a fallback transform from bpw when skipFallback is false and bpw returns one; otherwise
 * it builds the primary gfj transform. If the fallback throws, the call swaps in the primary under
 * a lock and repeats the same block once with it. Input and output block sizes are fixed in the
 * constructor from the key's value and the direction. Dispose releases whichever transform is
 * current.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;

/// <summary>
/// Block transform that may start with a fallback implementation and
/// switches to the primary implementation when the fallback fails.
/// </summary>
internal sealed class FallbackBlockTransform : iq, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly had key;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool forward;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool skipFallback;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int inputBlockSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int outputBlockSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TransformHolder holder;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool initialized;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object syncRoot = new object();

    public FallbackBlockTransform(bool forward, had key, bool skipFallback = false)
    {
        this.forward = forward;
        this.key = key;
        this.skipFallback = skipFallback;
        this.skipFallback = true;
        // Both sizes come from this one key value. For example, 1024 gives an input size of 127
        // and an output size of 128 when forward, and the reverse when not.
        var blockSize = key.bgfk().amvd();
        inputBlockSize = GetInputBlockSize(blockSize, forward);
        outputBlockSize = GetOutputBlockSize(blockSize, forward);
    }

    public bool Forward()
    {
        return forward;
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
    /// Forward rounds (blockSize - 1) / 8 down and the other direction rounds up with (blockSize +
    /// 7) / 8, so a value of 1025 gives 128 forward and 129 backward.
    /// </summary>
    private static int GetInputBlockSize(int blockSize, bool forward)
    {
        if (!forward)
        {
            return (blockSize + 7) / 8;
        }
        else
        {
            return (blockSize - 1) / 8;
        }
    }

    /// <summary>
    /// Mirrors GetInputBlockSize, so the output size of one direction equals the input size of the
    /// other.
    /// </summary>
    private static int GetOutputBlockSize(int blockSize, bool forward)
    {
        if (!forward)
        {
            return (blockSize - 1) / 8;
        }
        else
        {
            return (blockSize + 7) / 8;
        }
    }

    public int TransformBlock(byte[] inputBuffer, int inputOffset, int length, byte[] outputBuffer, int outputOffset, RandomNumberGenerator randomNumberGenerator)
    {
        EnsureInitialized();
        // The holder is read once into a local so the catch filter tests the instance that
        // actually failed, even if another thread swaps holder meanwhile.
        TransformHolder cache = holder;
        try
        {
            return cache.transform.TransformBlock(inputBuffer, inputOffset, length, outputBuffer, outputOffset, randomNumberGenerator);
        }
        catch when (cache.isFallback)
        {
            // Only failures of the fallback reach here; an exception from the primary propagates
            // from the first call. The block is repeated once with the new primary, and a failure
            // there is not caught.
            this.SwitchToPrimary();
            cache = holder;
            return cache.transform.TransformBlock(inputBuffer, inputOffset, length, outputBuffer, outputOffset, randomNumberGenerator);
        }
    }

    private void SwitchToPrimary()
    {
        lock (syncRoot)
        {
            // Rechecks under the lock so that when several threads fail at once only the first
            // replaces the fallback; later callers return and reuse its primary.
            var cache = holder;
            if (!cache.isFallback)
            {
                return;
            }

            // Errors while disposing the fallback are swallowed so they cannot stop the switch to
            // the primary.
            try
            {
                if (cache.transform is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
            catch
            {
            }

            var primary = CreatePrimaryTransform(forward, key);
            if (primary == null)
            {
                throw new InvalidOperationException();
            }

            holder = new TransformHolder()
            {
                isFallback = false,
                transform = primary,
            };
        }
    }

    private void EnsureInitialized()
    {
        if (initialized)
        {
            return;
        }

        lock (syncRoot)
        {
            // Second test of the double-checked pattern: a thread that waited on the lock while
            // another finished setup returns here instead of building a second transform.
            if (initialized)
            {
                return;
            }

            iq transform;
            TransformHolder created = null;
            if (!skipFallback)
            {
                transform = CreateFallbackTransform(forward, key);
                if (transform != null)
                {
                    created = new TransformHolder()
                    {
                        isFallback = true,
                        transform = transform,
                    };
                }
            }

            if (created == null)
            {
                transform = CreatePrimaryTransform(forward, key);
                if (transform == null)
                {
                    throw new InvalidOperationException();
                }

                created = new TransformHolder()
                {
                    isFallback = false,
                    transform = transform,
                };
            }
            holder = created;
            initialized = true;
        }
    }

    protected iq CreatePrimaryTransform(bool forward, had key)
    {
        return new gfj(forward, key);
    }

    protected iq CreateFallbackTransform(bool forward, had key)
    {
        return bpw.abfj(forward, key);
    }

    public void Dispose()
    {
        // Releases the current transform, fallback or primary, and clears holder only when that
        // transform is IDisposable.
        if (holder?.transform is IDisposable disposable)
        {
            disposable.Dispose();
            holder = null;
        }
    }

    /// <summary>
    /// Pairs a transform with whether it came from the fallback factory, so the catch filter and
    /// SwitchToPrimary test and replace both together.
    /// </summary>
    private sealed class TransformHolder
    {
        public bool isFallback;

        public iq transform;
    }
}
