using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal sealed class TextStyle7
{
    private readonly List<string> names;
    private string label;
    private int count;
    private float weight;

    internal TextStyle7(List<string> lines, float size, string text, int align)
    {
        names = lines;
        SetWeight(size);
        SetLabel(text);
        SetCount(align);
    }

    public IEnumerable<string> GetNames()
    {
        return names;
    }

    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    public int GetCount()
    {
        return count;
    }

    private void SetCount(int value)
    {
        count = value;
    }

    public float GetWeight()
    {
        return weight;
    }

    private void SetWeight(float value)
    {
        weight = value;
    }
}
