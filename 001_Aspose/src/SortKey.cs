/*
 * Orders keys by a priority and a sequence number, with -10000 handled as a special priority. Both
 * fields can change after construction, which changes how an existing key compares.
 */
using System.Diagnostics;

internal sealed class SortKey : System.IComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int sequence;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int priority;

    public SortKey(int sequence, int priority)
    {
        this.sequence = sequence;
        this.priority = priority;
    }

    internal int GetSequence()
    {
        return sequence;
    }

    internal void SetSequence(int value)
    {
        sequence = value;
    }

    internal int GetPriority()
    {
        return priority;
    }

    internal void SetPriority(int value)
    {
        priority = value;
    }

    /// <summary>
    /// Keys with priority -10000 sort after all others, and among themselves by sequence. Other
    /// keys sort by ascending priority, then ascending sequence. Example: (sequence 5, priority 1)
    /// precedes (sequence 2, priority 3), and (sequence 1, priority -10000) follows both. A null
    /// argument gives -1, and an argument of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            return -1;
        }
        SortKey other = (SortKey)obj;
        if (GetPriority() == -10000 && other.GetPriority() == -10000)
        {
            if (sequence > other.sequence)
            {
                return 1;
            }
            if (sequence == other.sequence)
            {
                return 0;
            }
            return -1;
        }
        if (GetPriority() == -10000 || other.GetPriority() == -10000)
        {
            if (GetPriority() > other.GetPriority())
            {
                return -1;
            }
            return 1;
        }
        if (GetPriority() > other.GetPriority())
        {
            return 1;
        }
        if (GetPriority() == other.GetPriority())
        {
            if (sequence > other.sequence)
            {
                return 1;
            }
            if (sequence == other.sequence)
            {
                return 0;
            }
            return -1;
        }
        return -1;
    }
}
