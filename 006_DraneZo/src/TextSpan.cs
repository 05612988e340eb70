/*
 * Serializable command holding a text, a delimiter character, float geometry and a revision
 * counter. The geometry is a start, a spacing and a box from (X2, Y) to (Right, Bottom). Execute
 * does nothing and always reports success. Equality compares the text, the delimiter and all six
 * geometry fields but not the revision. GetHashCode returns 0 for every span, which stays
 * consistent with that Equals. Clone copies everything into a new span, and serialization writes
 * the text, delimiter and geometry under looked-up keys that ReadObjectData reads back.
 */
using System;
using System.Drawing;

[Serializable]
internal class TextSpan : CommandBase, CodeMapping, System.Runtime.Serialization.ISerializable
{
    internal float Start2 = 0f;
    internal float Spacing = 0f;
    internal float X2 = 0;
    internal float Y = 0;
    internal float Right = 0;
    internal float Bottom = 0;

    protected string Text;
    protected char Delimiter;
    /// <summary>
    /// Incremented by Touch and copied by Clone, but neither compared in Equals nor serialized.
    /// </summary>
    private int revision;

    public TextSpan(string name, char id) : base(StringTable5.Lookup(-844782356), true)
    {
        this.Text = name;
        this.Delimiter = id;
    }

    /// <summary>
    /// Lets a subclass pass its own key to the base instead of the default key.
    /// </summary>
    protected internal TextSpan(string name, char id, string altKey) : base(altKey, true)
    {
        this.Text = name;
        this.Delimiter = id;
    }

    /// <summary>
    /// Deserialization constructor: it builds the span with the default key and then restores
    /// fields from the stored data.
    /// </summary>
    public TextSpan(System.Runtime.Serialization.SerializationInfo s, System.Runtime.Serialization.StreamingContext c) : base(StringTable5.Lookup(-844782356), true)
    {
        ReadObjectData(s, c);
    }

    public TextSpan(System.Runtime.Serialization.SerializationInfo s, System.Runtime.Serialization.StreamingContext c, string altKey) : base(altKey, true)
    {
        ReadObjectData(s, c);
    }

    public override bool Execute(EvalStack visitor)
    {
        return true;
    }

    public void Touch()
    {
        ++revision;
    }

    public int GetRevision()
    {
        return revision;
    }

    public override string GetKindName()
    {
        return StringTable5.Lookup(-844782356);
    }

    public string GetText()
    {
        return Text;
    }

    public void SetText(string name)
    {
        Text = name;
    }

    public char GetDelimiter()
    {
        return Delimiter;
    }

    public void SetDelimiter(char value)
    {
        Delimiter = value;
    }

    public virtual float Start()
    {
        return Start2;
    }

    public virtual RectangleF GetBounds()
    {
        // Width is Right - X2 and height is Bottom - Y, so X2 = 10 and Right = 25 give width 15.
        // Either value turns negative when the far edge lies before the near one.
        return new RectangleF(X2, Y, Right - X2, Bottom - Y);
    }

    public virtual float X()
    {
        return X2;
    }

    public virtual float LeadingGap()
    {
        // With Start2 = 40 and Right = 25 the gap is 15. A negative result means the start lies
        // before the right edge.
        return Start2 - Right;
    }

    public virtual char Separator()
    {
        return Delimiter;
    }

    public override int GetHashCode()
    {
        return 0;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is TextSpan))
            return false;

        TextSpan objNode = (TextSpan)obj;

        // Identity shortcut. Two null texts also compare equal through string.Equals.
        if (this == objNode)
            return true;

        // Two null texts compare as equal.
        if (Delimiter == objNode.Delimiter && string.Equals(Text, objNode.Text) && Start2 == objNode.Start2 &&
            Spacing == objNode.Spacing && X2 == objNode.X2 && Y == objNode.Y &&
            Right == objNode.Right && Bottom == objNode.Bottom)
            return true;

        return false;
    }

    public override object Clone()
    {
        // Always builds a plain TextSpan with the default key. A subclass that needs its own type
        // or key must override Clone.
        TextSpan obj = new TextSpan(Text, Delimiter);
        CopyTo(obj);
        return obj;
    }

    /// <summary>
    /// Text and Delimiter are not copied here because the constructor already sets them.
    /// </summary>
    protected void CopyTo(TextSpan c)
    {
        c.Start2 = Start2;
        c.Spacing = Spacing;
        c.X2 = X2;
        c.Y = Y;
        c.Right = Right;
        c.Bottom = Bottom;
        c.revision = revision;
    }

    public override string ToText()
    {
        // Delegates to ToString.
        return ToString();
    }

    public override string ToString()
    {
        // Wraps Value between two copies of the same looked-up string.
        return StringTable5.Lookup(-844955915) + Value + StringTable5.Lookup(-844955915);
    }
    #region ISerializable members

    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(StringTable5.Lookup(-845023461), Text, typeof(string));
        info.AddValue(StringTable5.Lookup(-845023444), Delimiter, typeof(char));
        info.AddValue(StringTable5.Lookup(-844730346), Start2, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023428), Spacing, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023293), X2, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023287), Y, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023265), Right, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023259), Bottom, typeof(int));
    }

    /// <summary>
    /// Reads the same keys that GetObjectData writes. Revision is not restored, so a deserialized
    /// span starts at 0.
    /// </summary>
    private void ReadObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        Text = (string)info.GetValue(StringTable5.Lookup(-845023461), typeof(string));
        Delimiter = (char)info.GetValue(StringTable5.Lookup(-845023444), typeof(char));
        Start2 = (int)info.GetValue(StringTable5.Lookup(-844730346), typeof(int));
        Spacing = (int)info.GetValue(StringTable5.Lookup(-845023428), typeof(int));
        X2 = (int)info.GetValue(StringTable5.Lookup(-845023293), typeof(int));
        Y = (int)info.GetValue(StringTable5.Lookup(-845023287), typeof(int));
        Right = (int)info.GetValue(StringTable5.Lookup(-845023265), typeof(int));
        Bottom = (int)info.GetValue(StringTable5.Lookup(-845023259), typeof(int));
    }
    #endregion
}
