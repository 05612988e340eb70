/*
 * Adapts an ITreeWalker to IEnumerator<Node4>: MoveNext advances the walker, Current reads the
 * walker's current node, and Reset moves the walker back to its root. The enumerator owns the
 * walker and disposes it once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class NodeEnumerator : IEnumerator<Node4>, IEnumerator, IDisposable
{
    private ITreeWalker _enumerator;

    public NodeEnumerator(ITreeWalker enumerator)
    {
        ArgumentGuard.ThrowIfNull(enumerator, StringDecoder2.GetString(1580462471));
        _enumerator = enumerator;
    }

    #region IDisposable Members

    public void Dispose()
    {
        if (_enumerator != null)
        {
            _enumerator.Dispose();
            // Clearing the field makes a second Dispose call do nothing.
            _enumerator = null;
        }
    }

    #endregion // IDisposable Members

    #region IEnumerator Members

    public bool MoveNext()
    {
        // Returns true as long as the walker yields another node. Current then reads that node
        // back from CurrentNode2 rather than from this return value.
        var result = _enumerator.NextNode() != null;

        return result;
    }

    public void Reset()
    {
        _enumerator.CurrentNode2 = _enumerator.Root2;
    }

    public Node4 Current
    {
        get
        {
            var current = _enumerator.CurrentNode2;

            return current;
        }
    }

    object IEnumerator.Current => Current;

    #endregion // IEnumerator Members
}
