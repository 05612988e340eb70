/*
 * Declares an abstract emitter that writes its output to a given TextWriter.
 */
using System.IO;

internal abstract class TextEmitter
{
    public abstract void Emit(TextWriter writer);
}
