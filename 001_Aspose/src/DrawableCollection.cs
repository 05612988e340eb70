using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Drawing.Drawing2D;

/// <summary>
/// A collection of shapes that are drawn onto a render context.
/// </summary>
internal sealed class DrawableCollection : CollectionBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private object owner;
    /// <summary>
    /// Creates a collection of shapes for the given owner.
    /// </summary>
    internal DrawableCollection(object owner)
    {
        this.owner = owner;
    }
    /// <summary>
    /// Gets the shape at the given index.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IndexerName("Item")]
    public ShapeRenderer2 this[int index]
    {
        get
        {
            // The cast throws if a non-ShapeRenderer2 item was put into the inner list by some
            // other route.
            return (ShapeRenderer2)InnerList[index];
        }
    }
    /// <summary>
    /// Adds a shape to this collection.
    /// </summary>
    /// <param name="shape"> Represents a general shape. </param>
    /// <returns>return the index</returns>
    public int Add(ShapeRenderer2 shape)
    {
        // The new shape always lands at the end, so its index is the count minus one; an empty
        // collection yields 0 after the first add.
        InnerList.Add(shape);
        return InnerList.Count - 1;
    }
    /// <summary>
    /// Adds a shape to this collection.
    /// </summary>
    /// <param name="kind"> Represents a shape drawing type object. </param>
    /// <returns>return the added shape</returns>
    public ShapeRenderer2 CreateAndAdd(ShapeKind kind)
    {
        // Unlike Add, this returns the shape itself rather than its index, so callers can
        // configure it after it is already in the list.
        ShapeRenderer2 result = new ShapeRenderer2(kind);
        InnerList.Add(result);
        return result;
    }
    /// <summary>
    /// Draws every shape of this collection.
    /// </summary>
    /// <param name="context"> The render context to draw on. </param>
    public void DrawAll(RenderContext context)
    {
        // Each shape is drawn between a save and a restore of the context state, so clipping or
        // transforms set by one shape never reach the next.
        foreach (ShapeRenderer2 sp in InnerList)
        {
            GraphicsState orState = context.Save();
            sp.Draw(context, false);
            context.RestoreState(orState);
        }
    }
}
