/*
 * A serializable error carrying a code. The constructor throws ArgumentOutOfRangeException for a
 * value BinaryHelper3.bhlv refuses and otherwise keeps the value as a byte. The serialization
 * constructor and GetObjectData round-trip that byte under one StringTable key.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

#nullable enable
[Serializable]
internal sealed class ByteRangeCode : BaseError
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected readonly byte code;
    public ByteRangeCode(short value) : base(CodeFormatter.bgpx(value))
    {
        if (!BinaryHelper3.bhlv(value))
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301648461));
        }

        // The cast keeps the low 8 bits, so ToShort always yields 0 to 255.
        code = (byte)value;
    }

    protected ByteRangeCode(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        code = info.GetByte(StringTable.xjd(-301648822));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue(StringTable.xjd(-301648822), code);
    }

    public short ToShort()
    {
        return code;
    }
}
