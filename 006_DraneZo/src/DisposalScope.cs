/*
 * Counts nested Enter/Exit calls per parent and holds back flushing text-rendering resources until
 * the outermost Exit. A resource tracked outside any scope is flushed at once. Attach stores one
 * scope as the parent's style, so later calls for the same parent share it. Position, label and
 * marker are separate state that Reset returns to its starting values.
 */
using System.Collections.Generic;

internal sealed class DisposalScope
{
    private IPropertyBag _parent;
    private int _openedCount;
    private int _position;
    private string _label;
    /// <summary>
    /// Keyed by the resource itself, so tracking the same resource twice keeps one entry and
    /// flushes it once.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<ITextRenderingState, ITextRenderingState> _ownedResources = new System.Collections.Generic.Dictionary<ITextRenderingState, ITextRenderingState>();
    private int _marker = int.MinValue;
    private DisposalScope(IPropertyBag parent)
    {
        SetParent(parent);
    }

    public static DisposalScope Attach(IPropertyBag parent)
    {
        if (parent.GetStyle() == null)
        {
            parent.SetStyle(new DisposalScope(parent));
        }
        return parent.GetStyle();
    }

    internal IPropertyBag GetParent()
    {
        return _parent;
    }

    private void SetParent(IPropertyBag parent)
    {
        _parent = parent;
    }

    public void Enter()
    {
        _openedCount++;
    }

    /// <summary>
    /// Only a count of exactly zero flushes; an extra Exit makes the count negative and IsActive
    /// false without flushing anything.
    /// </summary>
    public void Exit()
    {
        _openedCount--;
        if (_openedCount == 0)
        {
            foreach (ITextRenderingState o in _ownedResources.Keys)
            {
                DisposeResourceSafely(o);
            }

            _ownedResources.Clear();
        }
    }

    /// <summary>
    /// Flushes the character map's resource only when one is present; the tracked object itself is
    /// left untouched.
    /// </summary>
    private static void DisposeResourceSafely(ITextRenderingState resource)
    {
        if (resource.GetCharacterMap().GetResource() != null)
        {
            resource.GetCharacterMap().GetResource().Flush();
        }
    }

    public bool IsActive()
    {
        return _openedCount > 0;
    }

    internal void Track(ITextRenderingState resource)
    {
        if (IsActive())
        {
            _ownedResources[resource] = resource;
        }
        else
        {
            DisposeResourceSafely(resource);
        }
    }

    internal int GetPosition()
    {
        return _position;
    }

    internal void SetPosition(int position)
    {
        _position = position;
    }

    internal string GetLabel()
    {
        return _label;
    }

    internal void SetLabel(string label)
    {
        _label = label;
    }

    internal int GetMarker()
    {
        return _marker;
    }

    internal void SetMarker(int marker)
    {
        _marker = marker;
    }

    /// <summary>
    /// Sets the same values as the field initialisers: a null label, an int.MinValue marker and a
    /// zero position.
    /// </summary>
    internal void Reset()
    {
        SetLabel(null);
        SetMarker(int.MinValue);
        SetPosition(0);
    }
}
