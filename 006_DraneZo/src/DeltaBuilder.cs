/*
 * Abstract builder of jyf results: an empty one, a reset one, or a named delta between original
 * and modified inputs. The inputs can be item arrays, uint arrays or uint-keyed dictionaries, and
 * subclasses also expose FontFormat segments and blocks.
 */
using System.Collections.Generic;

internal abstract class DeltaBuilder
{
    public abstract jyf CreateEmpty();
    public abstract jyf Reset();
    public abstract jyf ComputeDelta(SequenceItem[] original, SequenceItem[] modified, string name);
    public abstract jyf ComputeDelta(uint[] original, uint[] modified, string name);
    public abstract jyf ComputeDelta(IDictionary<uint, SequenceItem> original, IDictionary<uint, SequenceItem> modified, string name);
    internal abstract FontFormat[] GetSegments();
    internal abstract FontFormat[] GetBlocks();
}
