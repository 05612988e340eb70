/*
 * Keeps one list of ints per mg kind in a dictionary, with named get/set pairs for five fixed
 * kinds. A missing kind reads as null, and setting null removes the kind, so an absent key and a
 * null list mean the same thing. Reset empties every kind.
 */
using System.Collections.Generic;

/// <summary>
/// Stores lists of values by their kind.
/// </summary>
internal sealed class ImageListCache : vsa
{
    private Dictionary<mg, List<int>> m_layers = new Dictionary<mg, List<int>>();

    internal ImageListCache(byte layer) : base(iks.Withhold, gfv.Styles, layer) { }

    internal List<int> GetPrimary()
    {
        return GetList(mg.BorderSpacing);
    }

    internal void SetPrimary(List<int> value)
    {
        SetList(mg.BorderSpacing, value);
    }

    internal List<int> GetSecondary()
    {
        return GetList(mg.ListStyle);
    }

    internal void SetSecondary(List<int> value)
    {
        SetList(mg.ListStyle, value);
    }

    internal List<int> GetTertiary()
    {
        return GetList(mg.TextStyle);
    }

    internal void SetTertiary(List<int> value)
    {
        SetList(mg.TextStyle, value);
    }

    internal List<int> GetQuaternary()
    {
        return GetList(mg.TextDecoration);
    }

    internal void SetQuaternary(List<int> value)
    {
        SetList(mg.TextDecoration, value);
    }

    internal List<int> GetQuinary()
    {
        return GetList(mg.TextBorderDecoration);
    }

    internal void SetQuinary(List<int> value)
    {
        SetList(mg.TextBorderDecoration, value);
    }

    internal List<int> GetList(mg bf)
    {
        List<int> val;
        // The result is null rather than an empty list, so callers must check for it.
        return m_layers.TryGetValue(bf, out val) ? val : null;
    }

    internal void SetList(mg bg, List<int> val)
    {
        // The caller's list object itself is stored, so later changes the caller makes to it show
        // up here.
        if (val != null)
            m_layers[bg] = val;
        else if (m_layers.ContainsKey(bg)) {
            m_layers.Remove(bg);
        }
    }

    internal override void Reset()
    {
        m_layers.Clear();
    }
}
