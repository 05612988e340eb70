using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Represents the immutable list of <see cref="Node4"/> objects.
/// </summary>
internal sealed class ItemCollection5 : NodeList4
{
    private readonly List<Node4> list;

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemCollection5"/> class.
    /// </summary>
    /// <param name="coll">The collection of nodes</param>
    internal ItemCollection5(IEnumerable<Node4> coll)
    {
        // The input is copied into a private list, so later changes to the source sequence do not
        // show through this collection.
        this.list = new List<Node4>(coll);
    }

    /// <summary>
    /// Gets the <see cref="Node4"/> instance at the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>The node, or null if the index is past the end of the list</returns>
    public override Node4 this[int index]
    {
        get
        {
            // Only the upper bound is checked; an index past the end yields null, while a negative
            // index still throws from the list.
            return index < this.list.Count ? this.list[index] : null;
        }
    }

    /// <summary>
    /// Gets the length of the list.
    /// </summary>
    /// <value>length</value>
    public override int Length
    {
        get
        {
            return this.list.Count;
        }
    }

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>The Enumerator</returns>
    public override IEnumerator<Node4> GetEnumerator()
    {
        return this.list.GetEnumerator();
    }
}
