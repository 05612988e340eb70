/// <summary>
/// Holds a TextWriterFactory, created fresh by the constructor, and a label initialized from a
/// decoded resource; both can be replaced through setters without checks.
/// </summary>
internal sealed class ValueHolder21
{
    private TextWriterFactory model;
    private string label = StringDecoder2.GetString(1580694430);

    /// <summary>
    /// Constructor
    /// </summary>
    public ValueHolder21()
    {
        SetModel(new TextWriterFactory());
    }

    internal TextWriterFactory GetModel()
    {
      return model;
    }

    internal void SetModel(TextWriterFactory aF)
    {
      model = aF;
    }

    internal string GetLabel()
    {
      return label;
    }

    internal void SetLabel(string m)
    {
      label = m;
    }
}
