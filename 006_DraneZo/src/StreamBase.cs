/*
 * Stream base class adding an abstract single-byte write taking an int.
 */
using System.IO;

internal abstract class StreamBase : Stream {
    public abstract void WriteSingleByte(int value);
}
