using System;

internal abstract partial class StatefulItem : ICopyable<StatefulItem>, ICloneable, IEntity, IEquatable<StatefulItem>
{
    /// <summary>
    /// Fixed at construction. It is the only input to GetHashCode.
    /// </summary>
    private readonly StatefulItem.ItemState state;

    public abstract StatefulItem Copy();

    public abstract int GetCount();

    public abstract bool Equals(StatefulItem other);

    protected StatefulItem(StatefulItem.ItemState state)
    {
        this.state = state;
    }

    public StatefulItem.ItemState GetKind()
    {
        return state;
    }

    public bool IsNone()
    {
        return state == StatefulItem.ItemState.None;
    }

    public bool IsFirst()
    {
        return state == StatefulItem.ItemState.First;
    }

    public bool IsSecond()
    {
        return state == StatefulItem.ItemState.Second;
    }

    public bool IsThird()
    {
        return state == StatefulItem.ItemState.Third;
    }

    object ICloneable.Clone()
    {
        return Copy();
    }

    /// <summary>
    /// Hash codes depend only on state. A subclass Equals must therefore return true only for items
    /// with the same state, or hashed collections misbehave.
    /// </summary>
    public override int GetHashCode()
    {
        return (int)state;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // An object that is not a StatefulItem arrives here as null, so the typed Equals must
        // accept a null argument.
        return Equals(obj as StatefulItem);
    }
}
