using System.Collections.Generic;
#if !NET_4  && !EMBEDDED
using System.Linq;
#endif

internal abstract class PathVisitorBase : SourceParser
{
    protected virtual void OnStart()
    {
    }

    protected virtual bool IsComplete()
    {
        return false;
    }

    protected virtual bool CanEnter(int index)
    {
        return false;
    }

    protected virtual bool CanLeave(int index)
    {
        return true;
    }

    protected virtual bool IsEnabled()
    {
        return false;
    }

    protected virtual void OnEnd()
    {
    }

    protected virtual void OnReset()
    {
    }

    protected virtual bool TryVisit(BlockHeader header, int index, ref bool handled)
    {
        return true;
    }

    protected virtual void SetFlag(bool value)
    {
    }

    protected virtual void OnBeforeWrite()
    {
    }

    protected virtual void OnAfterWrite()
    {
    }

    protected virtual bool HasPending()
    {
        return false;
    }

    protected virtual void OnFlush()
    {
    }

    protected virtual int GetCount()
    {
        return 0;
    }

    protected virtual List<Node2> Filter(List<Node2> nodes, ref int start, ref int end, ref bool changed)
    {
        return nodes;
    }

    protected virtual int Measure(ElementBase14 element)
    {
        return 0;
    }

    protected virtual int Score(Node2 node)
    {
        return 0;
    }

    protected virtual void Adjust(ref int value)
    {
    }

    protected virtual int Combine(int first, int second)
    {
        return first;
    }

    protected virtual void Assign(int index, BlockNode3 block)
    {
    }

    protected virtual BlockNode3 Lookup(int index)
    {
        return null;
    }

    protected virtual void Apply(BlockNode3 block, BlockNode3.ParagraphKind kind)
    {
    }

    protected virtual void Finish()
    {
    }

    protected virtual void Emit(Stroke2 stroke)
    {
    }

    protected virtual bool CanWrite(byte value)
    {
        return false;
    }

    protected virtual void Rewind()
    {
    }

    protected virtual void Write(byte value)
    {
    }
}
