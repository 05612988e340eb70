/// <summary>
/// A serializable node holding a mutable PointF position and a fixed string prefix. Both visitor
/// overloads pass this node straight back to a single method on the visitor or renderer.
/// </summary>
[System.Serializable]
internal sealed class LabeledPoint : Node5
{
    private readonly string prefix;

    private System.Drawing.PointF position = System.Drawing.PointF.Empty;

    public LabeledPoint(System.Drawing.PointF position, string prefix)
    {
        this.position = position;
        this.prefix = prefix;
    }

    /// <summary>
    /// Accepts a visitor and calls the corresponding visit method.
    /// </summary>
    public override void __n8434553e4cedd6c23429b2a2(NodeVisitor8 visitor)
    {
        visitor.VisitPty(this);
    }

    public override void __n8434553e4cedd6c23429b2a2(ElementRenderer4 renderer)
    {
        renderer.__n2605bae3a78ad5a32ae2c1fc(this);
    }

    /// <summary>
    /// Returns this node whatever type is asked for; the argument is ignored.
    /// </summary>
    public override Node5 GetByType(System.Type type)
    {
        return this;
    }

    public System.Drawing.PointF GetPosition() => position;

    public void SetPosition(System.Drawing.PointF value) => position = value;

    public string GetPrefix() => prefix;

    /// <summary>
    /// The one-argument StartsWith compares using the current culture.
    /// </summary>
    public bool StartsWithMarker() => prefix.StartsWith(StringDecoder2.GetString(1580711826));
}
