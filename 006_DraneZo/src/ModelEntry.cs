/// <summary>
/// Plain data holder for one model entry: a source quantifier, a name, a label, a key, target name
/// info, text and a parent link. Each is exposed through a getter and a setter with no checks. The
/// parent reference lets entries form a chain or a tree, and callers build those links themselves
/// because nothing here sets them.
/// </summary>
internal sealed class ModelEntry
{
    private Quantifier2 source;
    private string name;
    private string label;
    private string key;
    private NameInfo target;
    private string text;
    private ModelEntry parent;
    public Quantifier2 GetSource()
    {
        return source;
    }
    public void SetSource(Quantifier2 a)
    {
        source = a;
    }
    public string GetName()
    {
        return name;
    }
    public void SetName(string a)
    {
        name = a;
    }
    public string GetLabel()
    {
        return label;
    }
    public void SetLabel(string a)
    {
        label = a;
    }
    public string GetKey()
    {
        return key;
    }
    public void SetKey(string a)
    {
        key = a;
    }
    public NameInfo GetTarget()
    {
        return target;
    }
    public void SetTarget(NameInfo a)
    {
        target = a;
    }
    public string GetText()
    {
        return text;
    }
    public void SetText(string a)
    {
        text = a;
    }
    public ModelEntry GetParent()
    {
        return parent;
    }
    public void SetParent(ModelEntry a)
    {
        parent = a;
    }
}
