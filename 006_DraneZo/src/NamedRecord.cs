/*
 * Reads and writes a length-prefixed record body: a UTF-16 name up to a terminator, a fixed GUID,
 * a version and attributes. WritePayload builds the body in a separate buffer so its byte length
 * can be written first. ReadPayload uses that length to stop early, leaving later fields at their
 * earlier values when the body is short.
 */
using System;
using System.IO;
using System.Text;
sealed class NamedRecord : RecordBase
{
    private uint size;
    private string name;
    private readonly Guid identifier = new Guid(0xF4815879, 0x1D3B, 0x487F, 0xAF, 0x2C, 0x82, 0x5D, 0xC4, 0x85, 0x27, 0x63);
    private uint version;
    private uint attributes;

    public NamedRecord()
    {
    }


    public uint GetAttributes()
    {
        {
            return attributes;
        }
    }

    public void SetAttributes(uint value)
    {
        attributes = value;
    }

    internal string GetName()
    {
        {
            return name;
        }
    }

    internal void SetName(string value)
    {
        {
            name = value;
        }
    }

    protected override void ReadPayload(BinaryReader reader)
    {
        {
            {
                size = reader.ReadUInt32();
                StringBuilder builder = new StringBuilder();
                // read counts body bytes after the size field, matching the size WritePayload
                // writes. For example, name AB plus its terminator is 6 bytes, and the 16, 4 and 4
                // that follow give a size of 30.
                int read = 0;
                string character;
                while (true)
                {
                    character = Encoding.Unicode.GetString(reader.ReadBytes(2));
                    read += 2;
                    // Each character is read as two bytes, and the terminator itself is not added
                    // to the name.
                    if (character == StringTable5.Lookup(-844736133) || read >= size)
                    {
                        break;
                    }
                    builder.Append(character);
                }
                SetName(builder.ToString());
                if (read >= size)
                {
                    return;
                }
                {
                    Guid readIdentifier = new Guid(reader.ReadBytes(16));
                    // A GUID other than the fixed one throws ArgumentException.
                    if (!readIdentifier.Equals(identifier))
                    {
                        throw new ArgumentException();
                    }
                }
                read += 16;
                if (read >= size)
                {
                    return;
                }
                {
                    version = reader.ReadUInt32();
                }
                read += 4;
                if (read >= size)
                {
                    return;
                }
                {
                    attributes = reader.ReadUInt32();
                }
            }
        }
    }

    protected override void WritePayload(BinaryWriter writer)
    {
        {
            {
                MemoryStream buffer = new MemoryStream();
                BinaryWriter bufferWriter = new BinaryWriter(buffer);
                // This changes the stored name field itself, so the name keeps the added character
                // after writing. A null name throws here.
                if (!name.EndsWith(StringTable5.Lookup(-844736133)))
                {
                    name = name + '\u0000';
                }
                bufferWriter.Write(Encoding.Unicode.GetBytes(name));
                bufferWriter.Write(identifier.ToByteArray());
                bufferWriter.Write(version);
                bufferWriter.Write(attributes);
                bufferWriter.Flush();
                byte[] payload = buffer.ToArray();
                // The size excludes its own four bytes.
                size = (uint)payload.Length;
                writer.Write(size);
                writer.Write(payload);
            }
        }
    }
}
