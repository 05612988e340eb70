/*
 * Holds one block of font data that is either built in memory or read lazily from a containing
 * font stream. The second constructor keeps the stream position, byte count and checksum, and
 * Load, Serialize and ReadRaw use them to seek and read. Load runs LoadFrom at most once under a
 * lock, while ReadRaw returns the stored bytes and Serialize copies them into a FontWriter3 and
 * pads them through FinishWrite. In every reading path an EndOfStreamException is swallowed when
 * RuntimeConfig is in mode def and rethrown otherwise.
 */
using System;
using System.IO;

internal abstract class DataBlock7
{
    /// <summary>
    /// True for blocks built from a registry; Load then calls LoadFrom(null) instead of opening the
    /// container stream.
    /// </summary>
    private bool ownsSource = true;
    private bool dirty;
    private global::System.Object syncRoot = new global::System.Object();
    private ComponentRegistry3 source;
    private FallbackChainNode container;
    private uint checksum;
    private uint length;
    private uint blockSize;
    internal bool loaded;

    internal DataBlock7(ComponentRegistry3 registry, OpenTypeFont font)
    {
        source = registry;
        container = new FallbackChainNode(null, font, registry);
    }

    /// <summary>
    /// Used for blocks found inside an existing font: the node supplies both the stream and the
    /// resource registry.
    /// </summary>
    internal DataBlock7(FallbackChainNode node, uint checksum, uint length, uint blockSize)
    {
        ownsSource = false;
        container = node;
        source = node.GetResources();
        this.checksum = checksum;
        this.length = length;
        this.blockSize = blockSize;
    }

    public ComponentRegistry3 GetSource()
    {
        return source;
    }

    internal FallbackChainNode GetContainer()
    {
        return container;
    }

    internal bool GetOwnsSource()
    {
        return ownsSource;
    }

    internal void SetOwnsSource(bool value)
    {
        ownsSource = value;
    }

    internal bool IsDirty()
    {
        return dirty;
    }

    internal void SetDirty(bool value)
    {
        dirty = value;
    }

    private uint GetChecksum()
    {
        return checksum;
    }

    public uint GetLength()
    {
        return length;
    }

    protected uint GetBlockSize()
    {
        return blockSize;
    }

    internal void Load()
    {
        // The first check skips the lock once loading has happened; the second, taken under the
        // lock, stops a second thread that waited on the lock from loading again.
        if (loaded)
        {
            return;
        }
        object syncObject = syncRoot;
        bool lockTaken = false;
        try
        {
            global::System.Threading.Monitor.Enter(syncObject, ref lockTaken);
            if (loaded)
            {
                return;
            }
            try
            {
                if (!GetOwnsSource())
                {
                    using (BigEndianReader reader = new BigEndianReader(GetContainer().CreateNode()))
                    {
                        LoadFrom(reader);
                    }
                }
                else
                {
                    LoadFrom(null);
                }
            }
            catch (global::System.IO.EndOfStreamException)
            {
                // In mode def a truncated stream ends loading quietly, leaving whatever LoadFrom
                // had read.
                if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.def)
                {
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Set even when LoadFrom throws, so a failed load is not attempted again by later
                // calls.
                loaded = true;
            }
        }
        finally
        {
            if (lockTaken)
            {
                global::System.Threading.Monitor.Exit(syncObject);
            }
        }
    }

    internal virtual void LoadFrom(BigEndianReader reader)
    {
    }

    internal virtual bool CanLoad()
    {
        return true;
    }

    internal virtual void ParseFrom(BigEndianReader reader)
    {
    }

    internal virtual void Serialize(out byte[] data, out uint size, out uint sum)
    {
        try
        {
            using (BigEndianReader stream = new BigEndianReader(GetContainer().CreateNode()))
            {
                // The value held as length serves as the seek position, and blockSize as the
                // number of bytes read from there.
                stream.Seek(GetLength());
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (FontWriter3 writer = new FontWriter3(memoryStream))
                    {
                        writer.WriteBytes(stream.ReadBytes((int)GetBlockSize()));
                        FinishWrite(writer, memoryStream, out data, out size, out sum);
                    }
                }
            }
        }
        catch (global::System.IO.EndOfStreamException)
        {
            if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.def)
            {
                // On a truncated stream in mode def the block comes back empty, with size 0 and
                // the checksum of no bytes, which is 0.
                data = new byte[0];
                size = 0;
                sum = ComputeChecksum(data);
            }
            else
            {
                throw;
            }
        }
    }

    internal void Read(out byte[] data, out uint size, out uint sum)
    {
        ReadRaw(out data, out size, out sum);
    }

    internal virtual void ReadRaw(out byte[] data, out uint size, out uint sum)
    {
        try
        {
            using (BigEndianReader reader = new BigEndianReader(GetContainer().CreateNode()))
            {
                reader.Seek(GetLength());
                data = reader.ReadBytes((int)GetBlockSize());
                size = GetBlockSize();
                // The checksum passed to the constructor is returned as it is, not recomputed from
                // the bytes read.
                sum = checksum;
            }
        }
        catch (global::System.IO.EndOfStreamException)
        {
            if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.def)
            {
                data = new byte[0];
                size = 0;
                sum = ComputeChecksum(data);
            }
            else
            {
                throw;
            }
        }
    }

    internal void FinishWrite(FontWriter3 writer, MemoryStream stream, out byte[] data, out uint size, out uint sum)
    {
        // Size is taken before padding, so it counts only the bytes written; 10 bytes give size
        // 10, two zero pad bytes and a 12-byte array.
        size = (uint)writer.GetPosition();
        while (writer.GetPosition() % 4 != 0)
        {
            writer.WriteByte(0);
        }

        data = stream.ToArray();
        stream.Close();
        // The checksum covers the padded array, so the pad bytes are included, though as zeros
        // they add nothing.
        sum = ComputeChecksum(data);
    }

    internal virtual void CopyFrom(DataBlock7 other)
    {
    }

    /// <summary>
    /// Adds the bytes at offset 0, 1, 2 and 3 of each 4-byte word into separate sums, then shifts
    /// and combines them; this equals the 32-bit sum of big-endian words used for OpenType table
    /// checksums. For bytes 1..8, the sums are 6, 8, 10 and 12, giving 0x06080A0C. Bytes after the
    /// last full word are ignored, and an empty array gives 0.
    /// </summary>
    internal static uint ComputeChecksum(byte[] data)
    {
        int wordCount = data.Length / 4;
        int sum3 = 0;
        int sum2 = 0;
        int sum1 = 0;
        int sum0 = 0;
        int position = 0;
        for (int word = 0; word < wordCount; word++)
        {
            sum0 += data[position++] & 0xFF;
            sum1 += data[position++] & 0xFF;
            sum2 += data[position++] & 0xFF;
            sum3 += data[position++] & 0xFF;
        }
        return (uint)(sum3 + (sum2 << 8) + (sum1 << 16) + (sum0 << 24));
    }
}
