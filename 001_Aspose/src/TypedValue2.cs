/*
 * Holds a value of kind 1, one EncodableWrapper2, or kind 2, a non-empty list of them, and writes
 * or reads it on a stream. The constructor validates the pair, so AsSingle and AsList only recheck
 * before casting. Read decodes kind and payload after checking settings reached through the
 * ReadContext and builds the result through that same constructor check.
 */
using System.IO;

internal sealed partial class TypedValue2
{
    private readonly short messageId;

    private readonly object content;

    /// <summary>
    /// An unknown kind already throws inside IsValidContent; a known kind with wrong content, such
    /// as kind 2 with an empty list, throws here.
    /// </summary>
    public TypedValue2(short messageId, object content)
    {
        if (IsValidContent(messageId, content) == false)
        {
            throw new System.ArgumentException(StringTable.xjd(-301608423), StringTable.xjd(-301608329));
        }

        this.messageId = messageId;
        this.content = content;
    }

    public short GetKind()
    {
        return messageId;
    }

    public object GetValue()
    {
        return content;
    }

    /// <summary>
    /// Kind 2 content is a list, not an EncodableWrapper2, so this throws InvalidOperationException
    /// for list values.
    /// </summary>
    public EncodableWrapper2 AsSingle()
    {
        if (IsValidContent(1, content) == false)
        {
            throw new System.InvalidOperationException(StringTable.xjd(-301608340));
        }
        return (EncodableWrapper2)content;
    }

    public System.Collections.Generic.IList<EncodableWrapper2> AsList()
    {
        if (IsValidContent(2, content) == false)
        {
            throw new System.InvalidOperationException(StringTable.xjd(-301608380));
        }

        return (System.Collections.Generic.IList<EncodableWrapper2>)content;
    }

    public void Write(System.IO.Stream res)
    {
        BinaryHelper3.bhlu(messageId, res);

        short kind = messageId;

        if (kind == 1)
        {
            BinaryHelper3.bhlw(((EncodableWrapper2)content).ToBytesOf(StringTable.xjd(-301979465)), res);
        }
        else if (kind == 2)
        {
            System.Collections.Generic.IList<EncodableWrapper2> values = (System.Collections.Generic.IList<EncodableWrapper2>)content;
            // Items are encoded first so their total can be written ahead of them.
            System.Collections.Generic.List<byte[]> tempValues = new System.Collections.Generic.List<byte[]>(values.Count);
            long length = 0;
            foreach (EncodableWrapper2 value in values)
            {
                if (value == null)
                {
                    // A null item is written as BinaryHelper3.bhln, but only the fixed 3 below is
                    // counted for it.
                    tempValues.Add(BinaryHelper3.bhln);
                }
                else
                {
                    byte[] buffer = value.ToBytesOf(StringTable.xjd(-301979465));
                    tempValues.Add(buffer);
                    length += buffer.Length;
                }
                // Each item adds 3 beyond its bytes: items of 5 and 7 bytes give 5+3+7+3 = 18.
                length += 3;

            }
            
            BinaryHelper3.bhlw(length);
            BinaryHelper3.bhlw((int)length, res);

            foreach (byte[] buffer in tempValues)
            {
                BinaryHelper3.bhlw(buffer, res);
            }
        }
        else
        {
            throw new ShortCodeException((short)80);
        }
    }

    public static TypedValue2 Read(ReadContext instruction, System.IO.Stream stream)
    {
        CellBorder data = instruction.mud();
        EncryptionOptions extra = data.afnc();
        // Decoding is refused with code 80 unless afnc() gives an object whose bbxk() is false and
        // bbxi() is zero.
        if (extra == null || extra.bbxk() || extra.bbxi() != 0)
        {
            throw new ShortCodeException((short)80);
        }
        // bbxj() caps the number of list items; cfLength must be at least the kind number.
        int length = extra.bbxj();
        int cfLength = data.afnq();

        short messageId = BinaryHelper3.bhlu(stream);
        object value;
        switch (messageId)
        {
            case 1:
                {
                    EnsureLength(1, cfLength);
                    value = bksq(BinaryHelper3.bhlw(stream, 1));
                    break;
                }
            case 2:
                {
                    EnsureLength(2, cfLength);

                    // The list payload is read as one block and parsed item by item until the
                    // block is used up.
                    MemoryStream valueStream = new MemoryStream(BinaryHelper3.bhlw(stream, 1), false);
                    System.Collections.Generic.List<EncodableWrapper2> values = new System.Collections.Generic.List<EncodableWrapper2>();
                    while (valueStream.Position < valueStream.Length)
                    {
                        // Checked before each item, so with a cap of 2 a third item fails with
                        // code 47.
                        if (values.Count >= length)
                        {
                            throw new ShortCodeException((short)47);
                        }

                        int valueLength = BinaryHelper3.bhlw((Stream)valueStream);

                        // A length below 1 yields a null entry and reads no bytes.
                        if (valueLength < 1)
                        {
                            values.Add(null);
                        }
                        else
                        {
                            byte[] buffer = BinaryHelper3.bhly(valueLength, valueStream);
                            values.Add(bksq(buffer));
                        }
                    }
                    // An empty block gives an empty list, which the constructor then rejects with
                    // ArgumentException.
                    value = values;
                    break;
                }
            default:
                {
                    throw new ShortCodeException((short)50);
                }
        }
        return new TypedValue2(messageId, value);
    }

    /// <summary>
    /// Wrong content gives false, but an unknown kind throws ArgumentException instead of
    /// returning.
    /// </summary>
    private static bool IsValidContent(short messageId, object content)
    {
        switch (messageId)
        {
            case 1:
                return content is EncodableWrapper2;
            case 2:
                return IsNonEmptyList(content);
            default:
                {
                    throw new System.ArgumentException(StringTable.xjd(-301608048), StringTable.xjd(-301607960));
                }
        }
    }

    private static bool IsNonEmptyList(object content)
    {
        System.Collections.Generic.IList<EncodableWrapper2> containers = content as System.Collections.Generic.IList<EncodableWrapper2>;

        return containers != null && containers.Count > 0;
    }

    /// <summary>
    /// Throws code 50 when a2 is below a1; for example cfLength 1 fails for kind 2.
    /// </summary>
    private static void EnsureLength(int a1, int a2)
    {
        if (a2 < a1)
        {
            throw new ShortCodeException((short)50);
        }
    }
}
