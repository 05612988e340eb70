using System;
using System.Collections.Generic;

internal partial class HandlerChain : Value2
{
    /// <summary>
    /// Callers can reach the list directly through the field or the getters, so changes they make
    /// skip Add.
    /// </summary>
    internal List<Value2> Items = new List<Value2>();

    public HandlerChain()
    {
    }

    /// <summary>
    /// Virtual, so subclasses may filter or wrap items; writes made straight to Items bypass any
    /// override.
    /// </summary>
    public virtual void Add(Value2 item) {
        Items.Add(item); 
    }

    /// <summary>
    /// Gets object items.
    /// </summary>
    public override List<Value2> GetItemList() {
        return Items; 
    }

    /// <summary>
    /// Gets object value.
    /// </summary>
    public override Object GetItems() {
        return Items; 
    }

    /// <summary>
    /// Computes the hash code for this object.
    /// </summary>
    /// <remarks>
    /// Two objects that are considered equal by the <see cref="Equals(object)"/> method must have identical
    /// hash codes.
    /// </remarks>
    /// <returns>A hash code based on this object's members.</returns>
    public override int GetHashCode() {
        // Uses the list's reference hash, so two chains holding equal items can still hash
        // differently.
        return Items.GetHashCode(); 
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
    /// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.</returns>
    public bool IsSameAs(Object obj)
    {
        // Equality goes through the shared helper rather than Equals, so the hash code above does
        // not follow this comparison.
        if ((object)this == obj)
            return true;

        HandlerChain other = obj as HandlerChain;
        if (other == null)
            return false;

        return EqualityHelper.ObjectsEqual((object)Items, (object)other.Items);
    }

    internal class ChainFactory : ResolverNode
    {
        /// <summary>
        /// A chain passes through unchanged, so nothing is nested twice; any other value goes to a
        /// wrapping constructor.
        /// </summary>
        public override Value2 ApplyResult(Value2 obj, ParseContext pdf, TreeNodeBase context) {
if (obj is HandlerChain) { return obj; }
return new HandlerChain(obj); }
    }
}
