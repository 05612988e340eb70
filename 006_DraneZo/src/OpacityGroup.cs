/*
 * Holds an opacity and a list of style snapshots, and copies them in two ways: GetValue clones
 * each item with CloneSnapshot, while GetDefault uses CloneDeep, and both copy the opacity.
 * GetItems exposes the live list.
 */
using System.Collections.Generic;

internal sealed class OpacityGroup : BoundsBase
{
    private float opacity;
    private List<StyleSnapshot> items;

    public OpacityGroup()
    {
        InitializeItems();
    }

    private void InitializeItems()
    {
        items = new List<StyleSnapshot>();
    }

    public float GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float value)
    {
        opacity = value;
    }

    public override object GetValue()
    {
        var copy = new OpacityGroup();
        copy.opacity = opacity;
        foreach (var item in items)
        {
            copy.items.Add((StyleSnapshot)item.CloneSnapshot());
        }

        return copy;
    }

    public override object GetDefault()
    {
        var copy = new OpacityGroup();
        copy.opacity = opacity;
        foreach (var item in items)
        {
            copy.items.Add((StyleSnapshot)item.CloneDeep());
        }

        return copy;
    }

    public IList<StyleSnapshot> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Keeps the same list instance and copies only the references, so a list returned earlier by
    /// GetItems sees the new contents.
    /// </summary>
    public void SetItems(IList<StyleSnapshot> values)
    {
        items.Clear();
        foreach (var item in values)
        {
            items.Add(item);
        }
    }
}
