/*
 * Single-bit flags from 256 to 32768 that combine by OR, e.g. LinkedObject | Control is 1280;
 * Undefined takes the sign bit.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum ObjectType {
        LinkedObject = 256,
        EmbeddedObject = 512,
        Control = 1024,
        OLE2Named = 16384,
        OLE2Object = 32768,
        Undefined = int.MinValue,
    }
}
