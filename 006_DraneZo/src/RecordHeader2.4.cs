/// <summary>
/// Record header made of a 16-bit kind, 16-bit flags and a 32-bit size, eight bytes of fields.
/// </summary>
internal 
    struct RecordHeader2{
        public ushort Kind;
public ushort Flags;
public uint Size;
    }
