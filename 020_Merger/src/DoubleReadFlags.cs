using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit)]
struct DoubleReadFlags {
    /// <summary>
    /// Both fields share offset 0, so the double's 8 bytes are read back as a UInt64.
    /// </summary>
    public static Boolean isLittleEndian;
    [FieldOffset(0)]
    UInt64 bits;
    [FieldOffset(0)]
    Double number;

    static DoubleReadFlags() {
        var test = new DoubleReadFlags {
            number = 2.584282340946878E+43
        };
        isLittleEndian = test.bits == 5256416082139472972UL;
    }
}
