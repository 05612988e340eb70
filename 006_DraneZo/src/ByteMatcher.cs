/// <summary>
/// Scans a byte array for nested regions. Each matcher walks forward from a start offset and hands
/// control to the first enabled child whose end sequence matches at the current position. It stops
/// once one of its own start sequences matches or the input runs out. SetChildren makes the parent
/// each child's observer, and an optional handler is told before scanning starts. Matchers that
/// also implement IIntPairAccessor keep an offset counter and a buffer size popped from the
/// parent's stack, and the pair gates when a start sequence may end the scan.
/// </summary>
internal abstract class ByteMatcher : IObjectSink2
{
    private ByteMatcher[]         children;

    protected byte[][]     startSequences;

    protected byte[][]     endSequences;

    protected int startIndex;

    protected byte[] input;

    private bool enabled;

    private bool optional;

    private  ByteMatcher  parent;

    private bool terminal;

    private bool inProgress;

    private  IObjectSink2  observer;

    private  IObjectSink  handler;

    public ByteMatcher(ByteMatcher  owner, byte[]  data)
    {
        input = data;
        children = new ByteMatcher[0];
        enabled = true;
        inProgress = false;
        optional = false;
        terminal = false;
        parent = owner;
    }

    public  ByteMatcher GetParent()
    {
        return parent;
    }

    public byte[][] GetEndSequences()
    {
        return endSequences;
    }

    public byte[][] GetStartSequences()
    {
        return startSequences;
    }

    public ByteMatcher[] GetChildren()
    {
        return children;
    }

    public void SetChildren(ByteMatcher[]  value)
    {
        DetachChildren();
        children = value;
        AttachChildren();
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool  value)
    {
        enabled = value;
    }

    protected bool IsInProgress()
    {
        return inProgress;
    }

    protected void SetInProgress(bool  value)
    {
        inProgress = value;
    }

    public bool IsTerminal()
    {
        return terminal;
    }

    public void SetTerminal(bool  value)
    {
        terminal = value;
    }

    protected bool IsOptional()
    {
        return optional;
    }

    protected void SetOptional(bool  value)
    {
        optional = value;
    }

    public  IObjectSink2  GetObserver()
    {
        return observer;
    }

    public void SetObserver(IObjectSink2  value)
    {
        observer = value;
    }

    public  IObjectSink  GetHandler()
    {
        return handler;
    }

    public void SetHandler(IObjectSink  value)
    {
        handler = value;
    }

    public virtual void Match(int  start, out int  end)
    {
        // ResetState must run before PopState. PopState may set the buffer size from the parent's
        // stack, and a reset after it would overwrite that size with int.MinValue.
        ResetState();
        PopState();
        startIndex = start;
        int       position = start;

        // A terminal matcher whose start sequence already matches at start takes end from
        // TryMatchStart and skips the loop. Otherwise end is assigned by the TryMatchStart call at
        // the bottom of each pass.
        if (!IsTerminal() || TryMatchStart(start, out end) == null)
        {
            while(true)
            {
                AdvanceIndex(position);
                ByteMatcher        matched = null;
                foreach (ByteMatcher        child in GetChildren())
                {
                    int childEnd;
                    int        next;
                    byte[]       sequence;
                    // A child is entered only when one of its end sequences matches here and ends
                    // before the last byte. With 10 input bytes, a match ending at next = 9 is not
                    // entered. The child's Match resumes at next, and this matcher continues from
                    // where the child stopped.
                    if (child.IsEnabled() && child.TryMatchEnd(position, out sequence, out next) && next < input.Length - 1)
                    {
                        matched = child;
                        matched.Match(next, out childEnd);
                        position = childEnd;
                        break;
                    }
                }

                // After an optional child, position stays where the child ended, so that byte is
                // tested again by TryMatchStart. In every other case one byte is skipped.
                if (matched == null || !matched.IsOptional())
                {
                    position++;
                }

                // The loop ends on a start-sequence match or once position reaches input.Length -
                // 1, which is 9 for a 10-byte input.
                if (!(TryMatchStart(position, out end) == null && position < input.Length - 1))
                {
                    break;
                }
            }
        }

        // If the input ran out with no start sequence matching, end falls back to the position
        // reached.
        if (end == -1 && position >= input.Length - 1)
        {
            end = position;
        }
        NotifyObserver();
        ResetState();
    }

    public virtual void ResetState()
    {
        SetInProgress(false);
        var accessor = this as IIntPairAccessor;
        if (accessor != null)
        {
            accessor.SetOffset(0);

            // int.MinValue lets the offset check in TryMatchStart pass at once until PopState sets
            // a real size.
            accessor.SetBufferSize(int.MinValue);
        }
    }

    protected virtual bool TryMatchEnd(int  position, out byte[]  sequence, out int  end)
    {
        sequence = null;
        end = -1;

        foreach (byte[]        candidate in GetEndSequences())
        {
            if (BinaryHelpers.MatchesAt(input, position, candidate))
            {
                // A 2-byte sequence matched at 5 gives end 7, the index just past it.
                end = position + candidate.Length;
                sequence = candidate;
                return true;
            }
        }

        return false;
    }

    protected virtual byte[] TryMatchStart(int  position, out int  end)
    {
        foreach (byte[]        candidate in GetStartSequences())
        {
            // While inProgress is set, the first start sequence alone yields an empty match ending
            // at position, without comparing any bytes.
            if (IsInProgress())
            {
                end = position;
                return new byte[0];
            }
            else
            if (BinaryHelpers.MatchesAt(input, position, candidate))
            {
                var        accessor = this as IIntPairAccessor;
                // A match counts only after the offset counter reaches the buffer size. If
                // PopState set 3, AdvanceIndex must have run three times since the reset.
                if (accessor == null || accessor.GetOffset() >= accessor.GetBufferSize())
                {
                    if (!IsOptional())
                    {
                        // end is the index of the sequence's last byte, so 3 bytes matched at 4
                        // give 6. An optional matcher reports position itself.
                        end = position + candidate.Length - 1;
                    }
                    else
                    {
                        end = position;
                    }

                    return candidate;
                }
            }
        }

        end = -1;
        return null;
    }

    protected virtual void PopState()
    {
        var accessor = this as IIntPairAccessor;
        if (accessor != null)
        {
            var stackHolder = this.GetParent() as IStackHolder;
            if (stackHolder != null)
            {
                if (stackHolder.GetStack().Count > 0)
                {
                    // Only a double is used, truncated to int, so 2.9 gives 2. Any other popped
                    // value is dropped.
                    var  value = stackHolder.GetStack().Pop();
                    if (value is double)
                    {
                        accessor.SetBufferSize((int)(double)value);
                    }
                }
            }
        }

        if (GetHandler() != null)
        {
            GetHandler().Accept(this);
        }
    }

    protected virtual void NotifyObserver()
    {
        if (GetObserver() != null)
        {
            GetObserver().Accept(this);
        }
    }

    protected virtual void AdvanceIndex(int  position)
    {
        var accessor = this as IIntPairAccessor;
        if (accessor != null)
        {
            int  offset = accessor.GetOffset();
            accessor.SetOffset(offset + 1);
        }
    }

    private void AttachChildren()
    {
        foreach (ByteMatcher        child in children)
            child.SetObserver(this);
    }

    private void DetachChildren()
    {
        if (children != null && children.Length > 0)
        {
            foreach (ByteMatcher        child in children)
                child.SetObserver(null);
        }
    }

    public virtual void Accept(object  value)
    {
    }
}
