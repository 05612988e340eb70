/*
 * Base for stream readers that create byte-buffer handlers by name from a per-instance type map
 * and fill them with bytes read from a stream. Names requested without a registered type go into
 * one list shared by all instances, printed by DumpNames; that list and handler creation share one
 * static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal abstract class ProviderBase3 : IStreamReader
{
    protected ContextAccessor Host;

    protected Dictionary<string, Type> handlerTypes;

    internal IByteBuffer pendingBuffer;

    protected static List<string> Names;

    protected static object SyncLock = new object();

    public abstract bool TryWrite(int p0, Stream p1);

    internal abstract void Initialize();

    public ProviderBase3()
    {
        Setup();
    }

    public ProviderBase3(ContextAccessor engine)
    {
        Host = engine;
        Setup();
    }

    /// <summary>
    /// The map is created before Initialize runs, and since Setup is called from the base
    /// constructor, an override of Initialize runs before the derived constructor's body.
    /// </summary>
    private void Setup()
    {
        handlerTypes = new Dictionary<string, Type>();
        lock (SyncLock) Names = Names ?? new List<string>();
        Initialize();
    }

    public static void DumpNames()
    {
        object obj = SyncLock;
        lock (obj)
        {
            Console.Out.WriteLine("Missing implementation:");
            foreach (string item in Names)
            {
                Console.Out.WriteLine(item);
            }
        }
    }

    internal virtual IByteBuffer GetOrCreateHandler(string fontType)
    {
        lock (SyncLock)
        {
            if (!handlerTypes.ContainsKey(fontType))
            {
                // Every miss is recorded, repeats included, and the caller gets null.
                Names.Add(fontType);
                return null;
            }
            Type type = handlerTypes[fontType];
            // The registered type needs a public parameterless constructor, and each call returns
            // a new instance.
            return (IByteBuffer)Activator.CreateInstance(type);
        }
    }

    internal virtual int ReadAndDispatch(IByteBuffer fontProgram, string fontName, Stream source)
    {
        int num = 0;
        try
        {
            // Only a positive offset triggers a read of that many bytes; the buffer is registered
            // with the host either way.
            if ((num = fontProgram.GetOffset(fontName)) > 0)
            {
                pendingBuffer = fontProgram;
                ReadBytes(source, num);
            }
            Host.GetRegistry().Register(fontProgram);
        }
        catch (ThreadInterruptedException ex)
        {
            throw new SystemException("Internal error:interapted thread", ex);
        }
        catch (FormatException)
        {
        }
        catch (ArgumentException)
        {
        }
        return num;
    }

    internal virtual void ReadBytes(Stream sourceStream, int length)
    {
        byte[] array = new byte[length];
        int total = 0;
        // Reading stops early if the stream ends, leaving the unread tail zero-filled.
        while (total < length)
        {
            int n = sourceStream.Read(array, total, length - total);
            if (n <= 0)
            {
                break;
            }
            total += n;
        }
        byte[] array2 = new byte[array.Length];
        Array.Copy(array, array2, array.Length);
        pendingBuffer.SetData(array2);
        // Clearing pendingBuffer means each ReadBytes call needs a buffer set beforehand, as
        // ReadAndDispatch does.
        pendingBuffer = null;
    }

    internal virtual void ThrowError(Exception e)
    {
        throw new SystemException("Font program initialization failed", e);
    }
}
