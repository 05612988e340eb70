/*
 * Captures diagnostic details from an ICounterState when the exception is built. The code comes
 * from GetTotal, and Target, Key, Position, Offset and Length are filled according to the runtime
 * type of the state. ComputeResultCode later picks a weight, a node length or the position with
 * the same kind of type test on Source.
 */
using System;

internal class ResolutionException : Exception {
    /// <summary>
    /// NonSerialized excludes the state object from serialization of this exception.
    /// </summary>
    [NonSerialized]
    protected ICounterState Source;

    protected int Code;

    protected IRankedItem Target;

    protected INode Key;

    protected int Position;

    protected int Offset;

    protected int Length;

    public bool UsedFallback;

    public ResolutionException(string message, Exception innerException, ICounterState state) : base(message, innerException) {
        Source = state;
        Code = state.GetTotal();
        // This branch does not return, so the later branches still run: an IIntegerCollection
        // state overwrites Offset and Length, and otherwise Position is also set at the end.
        if (state is EvaluationHost) {
            Target = ((EvaluationHost)state).__nac31369518414f91501dcc1c(1);
            Offset = Target.GetRank();
            Length = Target.GetDepth();
        }
        // Returning here leaves Position at 0 for indexed-collection states; their location lives
        // in Key, Target, Offset and Length instead.
        if (state is IIndexedCollection<INode>) {
            ResolveFallback(state);
            return;
        }
        if (state is IIntegerCollection) {
            Position = state.__ne0ac0facaf7ba6b9eff0ec27(1);
            Offset = ((IIntegerCollection)state).GetCapacity();
            Length = ((IIntegerCollection)state).GetSize();
            return;
        }
        Position = state.__ne0ac0facaf7ba6b9eff0ec27(1);
    }

    public ICounterState GetSource() {
        return Source;
    }

    public void SetSource(ICounterState value) {
        Source = value;
    }

    public int GetCode() {
        return Code;
    }

    public void SetCode(int value) {
        Code = value;
    }

    public IRankedItem GetTarget() {
        return Target;
    }

    public void SetTarget(IRankedItem value) {
        Target = value;
    }

    public INode GetKey() {
        return Key;
    }

    public void SetKey(INode value) {
        Key = value;
    }

    public int GetPosition() {
        return Position;
    }

    public void SetPosition(int value) {
        Position = value;
    }

    public int GetLength() {
        return Length;
    }

    public void SetLength(int value) {
        Length = value;
    }

    public int GetOffset() {
        return Offset;
    }

    public void SetOffset(int value) {
        Offset = value;
    }

    public virtual int ComputeResultCode() {
        if (Source is EvaluationHost) {
            // Relies on Target having been set from an EvaluationHost state in the constructor.
            return Target.GetWeight();
        }
        if (Source is IIndexedCollection<INode>) {
            return ((IIndexedCollection<INode>)Source).GetView().GetNodeLength(Key);
        }
        return Position;
    }

    /// <summary>
    /// Resolves item 1 as the key and looks up its token. A token with positive rank supplies
    /// Offset and Length directly. Otherwise the method walks backward from item -1 while items are
    /// non-null and uses the first token whose rank is positive, setting UsedFallback. If item -1
    /// has rank 0 and item -2 has rank 3, then Offset becomes 3. If no such item is found, Offset
    /// and Length are left as they were.
    /// </summary>
    protected void ResolveFallback(ICounterState s) {
        IIndexedCollection<INode> obj = (IIndexedCollection<INode>)s;
        Key = obj.GetItem(1);
        IExpressionTree tree = obj.GetView();
        IRankedItem token = tree.GetNodeToken(Key);
        if (token != null) {
            Target = token;
            if (token.GetRank() <= 0) {
                for (int num = -1; obj.GetItem(num) != null; num--) {
                    INode sameLevelSyntaxNode = obj.GetItem(num);
                    IRankedItem candidate = tree.GetNodeToken(sameLevelSyntaxNode);
                    if (candidate != null && candidate.GetRank() > 0) {
                        Offset = candidate.GetRank();
                        Length = candidate.GetDepth();
                        UsedFallback = true;
                        return;
                    }
                }
                return;
            }
            Offset = token.GetRank();
            Length = token.GetDepth();
        } else if (Key != null) {
            Offset = Key.GetLevel();
            Length = Key.GetChildCount();
            if (Key is WrappedNode) {
                Target = ((WrappedNode)Key).GetInner();
            }
        } else {
            // Reached only when Key is null, so the span is built from what the tree reports for a
            // null node.
            int nodeLength = tree.GetNodeLength(Key);
            string text = tree.GetNodeText(Key);
            Target = new TextSpan2(nodeLength, text);
        }
    }
}
