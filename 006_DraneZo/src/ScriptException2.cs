/*
 * Captures where a script error happened, taking the position from whichever interfaces the row
 * counter implements. The constructor fills the error code, the token location, the line number
 * and the column span. For an object model it delegates to ResolveLocation, which looks up the
 * token of the next object and, when that token has no column, walks backward to borrow columns
 * from an earlier token. ResolveLineNumber later picks the line from the same interface checks.
 */
using System;

class ScriptException2 : System.Exception
{

    /// <summary>
    /// Excluded from binary serialization, so a deserialized exception has no engine.
    /// </summary>
    [NonSerialized]
    protected IRowCounter engine;
    protected int errorCode;
    protected Token2 location;
    protected object target;
    protected int lineNumber;
    protected int startColumn;
    protected int endColumn;
    /// <summary>
    /// Set to true only when ResolveLocation borrowed columns from an earlier token.
    /// </summary>
    public bool hasFallback = false;

    public ScriptException2(string message, Exception innerException, IRowCounter counter) : base(message, innerException) {
        engine = counter;
        errorCode = counter.GetTotal();
        // This check is independent of those below, so a counter that is also an ICounterSet has
        // its columns overwritten by the ICounterSet branch.
        if (counter is IMatrixView)
        {
            location = ((IMatrixView)counter).PeekAhead(1);
            startColumn = location.GetColumn();
            endColumn = location.GetEndLine();
        }
        if (counter is IObjectModel)
        {
            ResolveLocation(counter);
        }
        else if (counter is ICounterSet)
        {
            lineNumber = counter.PeekLine(1);
            startColumn = ((ICounterSet)counter).get_Line();
            endColumn = ((ICounterSet)counter).get_Column();
        }
        else
        {
            // A counter that implements none of the later interfaces still gets lineNumber from
            // PeekLine(1), even after the IMatrixView branch ran.
            lineNumber = counter.PeekLine(1);
        }
    }
    internal IRowCounter GetEngine()
    {
        return engine;
    }

    internal void SetEngine(IRowCounter value)
    {
        engine = value;
    }

    internal int GetErrorCode()
    {
        return errorCode;
    }

    internal void SetErrorCode(int value)
    {
         errorCode = value;
        return;
    }

    internal Token2 GetLocation()
    {
        return location;
    }

    internal void SetLocation(Token2 value)
    {
         location = value;
        return;
    }

    internal object GetTarget()
    {
        return target;
    }

    internal void SetTarget(object value)
    {
         target = value;
        return;
    }

    internal int GetLineNumber()
    {
        return lineNumber;
    }

    internal void SetLineNumber(int value)
    {
         lineNumber = value;
        return;
    }

    internal int GetEndColumn()
    {
        return endColumn;
    }

    internal void SetEndColumn(int value)
    {
         endColumn = value;
        return;
    }

    internal int GetStartColumn()
    {
        return startColumn;
    }

    internal void SetStartColumn(int value)
    {
         startColumn = value;
        return;
    }

    /// <summary>
    /// The checks run in the same order as in the constructor: the matrix view's token line wins,
    /// then the object model's store index for target, then the stored lineNumber.
    /// </summary>
    internal virtual int ResolveLineNumber()
    {
        if (engine is IMatrixView)
        {
            return location.GetLine();
        }
        if (engine is IObjectModel)
        {
            return ((IObjectModel)(engine)).GetStore().GetIndex(target);
        }
        return lineNumber;
    }

    protected void ResolveLocation(IRowCounter counter)
    {
        var model = (IObjectModel)counter;
        target = model.PeekAhead(1);
        var store = model.GetStore();
        // The three branches try the store's token first, then the target's own offsets, and
        // finally a span built from the store's index and text.
        var token = store.GetKey(target);
        if (token != null)
        {
            location = token;
            if (token.GetColumn() <= 0)
            {
                // The walk goes backward one step at a time (-1, -2, …) until PeekAhead returns
                // null. If no earlier token has a positive column, both column fields keep their
                // previous values.
                Int32 offset = -1;
                var previous = model.PeekAhead(offset);
                while (previous != null)
                {
                    Token2 candidate = store.GetKey(previous);
                    if (candidate != null && candidate.GetColumn() > 0)
                    {
                        startColumn = candidate.GetColumn();
                        endColumn = candidate.GetEndLine();
                        hasFallback = true;
                        return;
                    }
                    --offset;
                    previous = model.PeekAhead(offset);
                }
                return;
            }
            startColumn = token.GetColumn();
            endColumn = token.GetEndLine();
        }
        else if (target is IPropertyList)
        {
            // Offset and Hash supply the column span here, and a WrapperNode2 also gives its inner
            // value as the location.
            startColumn = ((IPropertyList)target).Offset();
            endColumn = ((IPropertyList)target).Hash();
            if (target is WrapperNode2)
            {
                location = ((WrapperNode2)target).InnerValue();
            }
        }
        else
        {
            var index = store.GetIndex(target);
            var text = store.GetText(target);
            location = new SourceSpan(index, text);
        }
    }
}
