/*
 * Defines a class-only ordering attribute holding an integer priority, an empty options class, and
 * a generator that derives a password string and salt bytes from fixed archive constants. The
 * generator's static constructor fills a shared list of ten codec steps. Each instance constructor
 * then walks one column of ArchiveConstants.MAGIC1 per character of its source string, picks a
 * step (preferring ones not yet used), and stores a copy built from the source under the byte in
 * MAGIC1's third row. CreateParameters then passes DATABUFF_FORMER through the stored steps to
 * fill the label and payload of a ResourceEntry.
 */
using System;
using System.Collections.Generic;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
[ConverterMarker]
internal sealed class OrderAttribute : Attribute
{
    public readonly int Priority;

    public OrderAttribute(int priority)
    {
        this.Priority = priority;
    }
}

internal sealed class DefaultOptions
{
}

internal sealed class PasswordSaltGenerator
{
    internal static readonly List<TextCodecBase> Steps;
    private Dictionary<byte, TextCodecBase> stepMap;
    /// <summary>
    /// Static and shared by all instances; each constructor resets it to the step count, which
    /// bounds both the modulo and the wrap in NextFreeIndex.
    /// </summary>
    private static int Counter;

    static PasswordSaltGenerator()
    {
        Steps = new List<TextCodecBase>();
        Steps.Add(new MaskedTextCodec(ResourceStrings.Get(1061146257)));
        Steps.Add(new KeyedTextCodec(ResourceStrings.Get(1061146303)));
        Steps.Add(new XorKeyedStrings(ResourceStrings.Get(1061149297)));
        Steps.Add(new KeyedStringReader(ResourceStrings.Get(1061149280)));
        Steps.Add(new TripleMaskDecoder(ResourceStrings.Get(1061149212)));
        Steps.Add(new MagicByteEncoder(ResourceStrings.Get(1061146475)));
        Steps.Add(new ByteMixer(ResourceStrings.Get(1061149192)));
        Steps.Add(new TextCodec(ResourceStrings.Get(1061149223)));
        Steps.Add(new TextTransform(ResourceStrings.Get(1061149393)));
        Steps.Add(new ShiftedTextCodec(ResourceStrings.Get(1061143824)));
    }

    /// <summary>
    /// Step indices already handed out by this instance; NextFreeIndex consults and appends to it.
    /// </summary>
    private readonly List<int> usedIndices = new List<int>();

    private PasswordSaltGenerator(string source)
    {
        usedIndices.Clear();
        Counter = Steps.Count;
        int distance, index, from, to;
        TextCodecBase step;
        int length = source.Length;

        SetStepMap(new Dictionary<byte, TextCodecBase>());

        for (index = 0; index < length; index++)
        {
            // MAGIC1 must have at least source.Length columns, or this indexing throws.
            from = ArchiveConstants.MAGIC1[0, index];
            to = ArchiveConstants.MAGIC1[1, index];
            distance = to > from ? to - from : from - to;
            // distance & (distance - 1) clears the lowest set bit, so the whole expression
            // isolates that bit; it equals 1 only for odd distances, e.g. 5 gives 1, 6 gives 2,
            // and 0 gives 0 and takes the even branch.
            if ((distance & ~(distance & (distance - 1))) == 1)
            {
                distance %= Counter;
                distance = NextFreeIndex(distance);
                step = Steps[distance];
                // Dictionary.Add throws if two columns share the same third-row byte.
                GetStepMap().Add(ArchiveConstants.MAGIC1[2, index], step.Create(source));
            }
            else
            {
                // Even distances count down from 9, e.g. distance 14 with ten steps gives 9 - 4 =
                // 5.
                distance = 9 - distance % Counter;
                distance = NextFreeIndex(distance);
                step = Steps[distance];
                GetStepMap().Add(ArchiveConstants.MAGIC1[2, index], step.Create(source));
            }
        }
    }

    internal PasswordSaltGenerator() : this(ArchiveConstants.INSTANCE_FORMER)
    {
    }

    internal Dictionary<byte, TextCodecBase> GetStepMap()
    {
        return stepMap;
    }

    internal void SetStepMap(Dictionary<byte, TextCodecBase> stepMap)
    {
        this.stepMap = stepMap;
    }

    /// <summary>
    /// Scans upward from start, wrapping to 0 at Counter; on the second wrap it gives up and
    /// returns start even though it is taken. Example: with 3 and 4 used, start 3 returns 5. The
    /// result is always recorded in usedIndices.
    /// </summary>
    private int NextFreeIndex(int start)
    {
        int candidate = start;
        int wraps = 0;
        while (usedIndices.Contains(candidate))
        {
            candidate++;
            if (candidate >= Counter)
            {
                candidate = 0;
                if (wraps != 0)
                {
                    candidate = start;
                    break;
                }
                wraps++;
            }
        }

        usedIndices.Add(candidate);
        return candidate;
    }

    /// <summary>
    /// Expands the source with each stored step in dictionary enumeration order, cuts the expansion
    /// into ChunkSize pieces, and appends each piece not already contained in the result. The
    /// expanded length must be a multiple of ChunkSize, or Substring throws.
    /// </summary>
    private string BuildPassword(string source, int size)
    {
        string result = string.Empty;
        string remaining;
        TextCodecBase step;
        foreach (byte key in GetStepMap().Keys)
        {
            step = GetStepMap()[key];
            remaining = step.Expand(source);
            while (!string.IsNullOrEmpty(remaining))
            {
                string chunk = remaining.Substring(0, step.ChunkSize());
                if (!result.Contains(chunk))
                {
                    result += chunk;
                }

                remaining = remaining.Remove(0, step.ChunkSize());
            }
        }

        // Trims from alternating ends until the size fits: even lengths lose their first
        // character, odd ones their last, e.g. "abcdef" to size 3 becomes "bcdef", then "bcde",
        // then "cde". A shorter result is returned unpadded.
        while (result.Length > size)
        {
            result = result.Length % 2 == 0 ? result.Remove(0, 1) : result.Remove(result.Length - 1, 1);
        }

        return result;
    }

    /// <summary>
    /// Fills the salt two bytes per step, a key byte then a mask byte from the same source
    /// position, cycling through the steps until fewer than two bytes remain. With an odd size the
    /// last byte stays 0, e.g. size 5 fills bytes 0 to 3.
    /// </summary>
    private byte[] BuildSalt(string source, int size)
    {
        int position;

        int offset = 0;
        position = 0;
        byte[] salt = new byte[size];
        do
        {
            TextCodecBase step;
            foreach (byte key in GetStepMap().Keys)
            {
                step = GetStepMap()[key];
                salt[offset] = step.KeyByte(source, position);
                salt[offset + 1] = step.MaskByte(source, position);
                position++;
                // Positions cycle over 0 to source.Length - 2, so the final character of the
                // source is never used.
                position = position < source.Length - 1 ? position : 0;

                offset += 2;
                if (offset >= size - 1)
                {
                    break;
                }
            }
        } while (offset < size - 1);

        return salt;
    }

    internal ResourceEntry CreateParameters()
    {
        ResourceEntry entry = new ResourceEntry();
        entry.SetLabel(BuildPassword(ArchiveConstants.DATABUFF_FORMER, ArchiveConstants.PSWD_SIZE));
        entry.SetPayload(BuildSalt(ArchiveConstants.DATABUFF_FORMER, ArchiveConstants.SALT_SIZE));
        return entry;
    }

    /// <summary>
    /// Chooses the steps from INSTANCE_FORMER, while CreateParameters feeds them DATABUFF_FORMER.
    /// </summary>
    internal static ResourceEntry CreateDefault()
    {
        PasswordSaltGenerator generator = new PasswordSaltGenerator();
        return generator.CreateParameters();
    }
}
