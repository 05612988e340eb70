/*
 * A serializable text item carrying a string, a delimiter character and six float metrics, with a
 * separate hit counter. Equals compares the delimiter, the text and all six floats, and
 * GetHashCode returns a constant so that equal items always hash alike. GetObjectData writes the
 * text, the delimiter and the floats under fixed keys, and both deserializing constructors read
 * them back through ReadObjectData. Clone rebuilds the item and then copies the metrics and the
 * counter through CopyStateTo.
 */
using System;
using System.Runtime.Serialization;

[System.Serializable]
internal class TextItem : CloneableBase, IPointSample, System.Runtime.Serialization.ISerializable
{
        internal float Advance;
        internal float Baseline;
        internal float Left;
        internal float Top;
        internal float Right;
        internal float Bottom;
        protected string Text;
        protected char Delimiter;
        /// <summary>
        /// Changed only by IncrementHitCount and copied by CopyStateTo. It is neither serialized
        /// nor part of Equals, so a deserialized item starts at 0.
        /// </summary>
        private int hitCount;

    public TextItem(string text, char delimiter) : base(StringDecoder2.GetString(1580466189), true)
    {
        this.Text = text;
        this.Delimiter = delimiter;
    }

    /// <summary>
    /// Lets subclasses pass their own kind to the base class instead of the decoded default.
    /// </summary>
    protected internal TextItem(string text, char delimiter, string kind) : base(kind, true)
    {
        this.Text = text;
        this.Delimiter = delimiter;
    }

    public TextItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(StringDecoder2.GetString(1580466189), true)
    {
        this.ReadObjectData(info, context);
    }

    public TextItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context, string kind) : base(kind, true)
    {
        this.ReadObjectData(info, context);
    }

    /// <summary>
    /// Does no work and always reports success.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        return true;
    }

    public void IncrementHitCount()
    {
        this.hitCount++;
    }

    public int GetHitCount()
    {
        return this.hitCount;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDescription()
    {
        return StringDecoder2.GetString(1580466189);
    }

    public string GetText()
    {
        return this.Text;
    }

    public void SetText(string value)
    {
        this.Text = value;
    }

    public char GetDelimiter()
    {
        return this.Delimiter;
    }

    public void SetDelimiter(char value)
    {
        this.Delimiter = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetRed()
    {
        return this.Advance;
    }

    public virtual System.Drawing.RectangleF GetBounds()
    {
        // Width is Right - Left and height is Bottom - Top. Left 2, Top 1, Right 10, Bottom 5
        // gives an 8 by 4 rectangle at (2, 1); reversed edges give negative sizes.
        return new System.Drawing.RectangleF((float)this.Left, (float)this.Top, (float)(this.Right - this.Left), (float)(this.Bottom - this.Top));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual float GetBlue()
    {
        return this.Left;
    }

    /// <summary>
    /// Advance 12 with Right 10 gives 2.
    /// </summary>
    public virtual float GetSpan()
    {
        return this.Advance - this.Right;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public virtual char GetSeparator()
    {
        return this.Delimiter;
    }

    public override int GetHashCode()
    {
        // A constant keeps the hash consistent with Equals for any field values, but every item
        // falls into the same hash bucket.
        return 0;
    }

    public override bool Equals(object obj)
    {
        bool isOtherType = !(obj is TextItem);
        if (isOtherType)
        {
            return false;
        }
        TextItem other = (TextItem)obj;
        bool isSame = (object)this == (object)other;
        if (isSame)
        {
            return true;
        }
        // Floats are compared with exact ==, so metrics that differ only by rounding make items
        // unequal. hitCount is ignored.
        bool isEqual = this.Delimiter == other.Delimiter && this.Text.Equals(other.Text) && this.Advance == other.Advance && this.Baseline == other.Baseline && this.Left == other.Left && this.Top == other.Top && this.Right == other.Right && this.Bottom == other.Bottom;
        return isEqual;
    }

    public override object Clone()
    {
        // The copy is built through the two-argument constructor, which sets the text and the
        // delimiter, so CopyStateTo only has to fill the rest.
        TextItem copy = new TextItem(this.Text, this.Delimiter);
        this.CopyStateTo(copy);
        object result = copy;
        return result;
    }

    protected void CopyStateTo(TextItem target)
    {
        target.Advance = this.Advance;
        target.Baseline = this.Baseline;
        target.Left = this.Left;
        target.Top = this.Top;
        target.Right = this.Right;
        target.Bottom = this.Bottom;
        target.hitCount = this.hitCount;
    }

    public override string GetSummary()
    {
        string summary = ToString();
        return summary;
    }

    public override string ToString()
    {
        // The base label is placed between two copies of the same decoded string.
        string text = StringDecoder2.GetString(1580423844) + this.label + StringDecoder2.GetString(1580423844);
        return text;
    }

    /// <summary>
    /// The keys here must match those in ReadObjectData one for one; renaming one makes previously
    /// stored data unreadable.
    /// </summary>
    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580227990), (object)this.Text, typeof(string));
        info.AddValue(StringDecoder2.GetString(1580228007), (object)this.Delimiter, typeof(char));
        // The float fields are written as float, and ReadObjectData reads them back as float.
        info.AddValue(StringDecoder2.GetString(1580716327), (object)this.Advance, typeof(float));
        info.AddValue(StringDecoder2.GetString(1580228023), (object)this.Baseline, typeof(float));
        info.AddValue(StringDecoder2.GetString(1580227662), (object)this.Left, typeof(float));
        info.AddValue(StringDecoder2.GetString(1580227648), (object)this.Top, typeof(float));
        info.AddValue(StringDecoder2.GetString(1580227674), (object)this.Right, typeof(float));
        info.AddValue(StringDecoder2.GetString(1580227692), (object)this.Bottom, typeof(float));
    }

    private void ReadObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // GetValue throws SerializationException when a key is missing, so data lacking any of
        // these eight entries cannot be read.
        this.Text = (string)info.GetValue(StringDecoder2.GetString(1580227990), typeof(string));
        this.Delimiter = (char)info.GetValue(StringDecoder2.GetString(1580228007), typeof(char));
        this.Advance = (float)info.GetValue(StringDecoder2.GetString(1580716327), typeof(float));
        this.Baseline = (float)info.GetValue(StringDecoder2.GetString(1580228023), typeof(float));
        this.Left = (float)info.GetValue(StringDecoder2.GetString(1580227662), typeof(float));
        this.Top = (float)info.GetValue(StringDecoder2.GetString(1580227648), typeof(float));
        this.Right = (float)info.GetValue(StringDecoder2.GetString(1580227674), typeof(float));
        this.Bottom = (float)info.GetValue(StringDecoder2.GetString(1580227692), typeof(float));
    }
}
