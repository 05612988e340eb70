/*
 * Base state for a toggle that carries two lists, a dirty flag and a clip mode, each exposed
 * through a plain getter and setter pair; subclasses supply only GetTag. Both constructors start
 * with fresh empty lists, the flag cleared and the mode Intersect, and the one-argument form also
 * puts its item first in the primary list.
 */
using System.Collections.Generic;

internal abstract class CollectionState<T0, T1> : IToggle
{
    protected internal System.Collections.Generic.IList<T0> items;
    protected internal System.Collections.Generic.IList<T1> secondaryItems;
    protected internal bool isDirty;
    protected internal ClipMode state;
    public abstract object GetTag();
    public CollectionState()
    {
        items = new System.Collections.Generic.List<T0>();
        secondaryItems = new System.Collections.Generic.List<T1>();
        isDirty = false;
        state = ClipMode.Intersect;
    }

    public CollectionState(T0 item)
    {
        items = new System.Collections.Generic.List<T0>();
        secondaryItems = new System.Collections.Generic.List<T1>();
        isDirty = false;
        state = ClipMode.Intersect;
        items.Add(item);
    }

    public System.Collections.Generic.IList<T0> GetItems()
    {
        return items;
    }

    /// <summary>
    /// The setters store the given list reference itself, null included, so later changes made
    /// through the caller's list show up here.
    /// </summary>
    public void SetItems(System.Collections.Generic.IList<T0> value)
    {
        items = value;
    }

    public System.Collections.Generic.IList<T1> GetSecondaryItems()
    {
        return secondaryItems;
    }

    public void SetSecondaryItems(System.Collections.Generic.IList<T1> value)
    {
        secondaryItems = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool GetFlag()
    {
        return isDirty;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetFlag(bool value)
    {
        isDirty = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ClipMode GetState()
    {
        return state;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetState(ClipMode value)
    {
        state = value;
    }

}
