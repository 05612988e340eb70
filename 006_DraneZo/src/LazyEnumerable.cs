/*
 * Presents nodes under a root as an indexable list without storing them. Every read (index, length
 * or enumeration) builds a new tree walker from the root, filter flags and filter given to the
 * constructor, then walks it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Node list whose items are produced by walking the tree each time they are read.
/// </summary>
internal sealed class LazyEnumerable : NodeList4
{
    /// <summary>
    /// Captures the constructor arguments, so each enumeration starts a fresh walk over the current
    /// tree.
    /// </summary>
    private Func<ITreeWalker> _walkerFactory;

    public LazyEnumerable(Node4 root, long whatToShow, NodeFlagSource filter)
    {
        _walkerFactory = () => root.cthe.CreateTreeWalker(root, whatToShow, (INodeFilter)filter);
    }

    /// <summary>
    /// Walks from the start, counting down until the index reaches zero. It returns null for
    /// negative or past-the-end indexes instead of throwing.
    /// </summary>
    public override Node4 this[int index]
    {
        get
        {
            if (index < 0)
            {
                return null;
            }

            using (IEnumerator<Node4> enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (index == 0)
                    {
                        return enumerator.Current;
                    }

                    index = index - 1;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Counts by walking the whole tree each time, so the cost grows with the number of nodes.
    /// </summary>
    public override int Length
    {
        get
        {
            using (IEnumerator<Node4> enumerator = GetEnumerator())
            {
                int count = 0;
                while (enumerator.MoveNext())
                {
                    count = count + 1;
                }

                return count;
            }
        }
    }

    public override IEnumerator<Node4> GetEnumerator()
    {
        return new NodeEnumerator(_walkerFactory());
    }
}
