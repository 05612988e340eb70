/*
 * Holds an immutable layout label made of a rectangle plus either text, a LabelCode or a numeric
 * index. Each constructor sets the kind and prefix flag for its variant. AreEqual, Equals and
 * GetHashCode all rest on the same six fields, so equal items hash alike.
 */
using System.ComponentModel;
using System.Drawing;

[TypeConverter(typeof(ExpandableObjectConverter))]
internal sealed class LayoutItem6
{
    private readonly bool hasPrefix;

    private readonly string text;

    private readonly LabelKind kind;

    private readonly LabelCode code;

    private readonly int index;

    /// <summary>
    /// The Empty initializer is overwritten, because every constructor assigns bounds.
    /// </summary>
    private readonly System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    public LayoutItem6(System.Drawing.RectangleF bounds, string text)
    {
        this.bounds = bounds;
        // When PathHelper.StartsWithQuery accepts the text, the first character is dropped and
        // hasPrefix records that; otherwise the text is kept whole.
        if (PathHelper.StartsWithQuery(text))
        {
            hasPrefix = true;
            this.text = text.Substring(1);
        }
        else
        {
            hasPrefix = false;
            this.text = text;
        }

        kind = LabelKind.Text;
        code = LabelCode.None;
        index = -1;
    }

    public LayoutItem6(System.Drawing.RectangleF bounds, LabelCode code)
    {
        // Code labels keep text null and index -1, and both ValueEquals and GetHashCode handle the
        // null text.
        kind = LabelKind.Code;
        this.code = code;
        this.bounds = bounds;
        hasPrefix = true;
        index = -1;
    }

    public LayoutItem6(System.Drawing.RectangleF bounds, int index)
    {
        kind = LabelKind.Code;
        code = LabelCode.Index;
        this.bounds = bounds;
        hasPrefix = true;
        this.index = index;
        // Index labels also store the number as text, so an index of 7 carries the text "7" and
        // compares on both fields.
        text = index.ToString();
    }

    internal System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    internal bool GetPrefixFlag()
    {
        return hasPrefix;
    }

    internal string GetText()
    {
        return text;
    }

    internal LabelKind GetKind()
    {
        return kind;
    }

    internal LabelCode GetCode()
    {
        return code;
    }

    internal int GetIndex()
    {
        return index;
    }

    protected bool
    ValueEquals (LayoutItem6 other)
    {
        if (bounds.Equals (other.bounds))
        {
            if (hasPrefix.Equals (other.hasPrefix))
            {
                if (string.Equals (text, other.text) && kind == other.kind &&
                    code == other.code)
                {
                    return index == other.index;
                }
            }
        }

        return false;
    }

    public static bool
    AreEqual (LayoutItem6 left, LayoutItem6 right)
    {
        // The same reference, including both being null, counts as equal; exactly one null does
        // not.
        if ((object)left == (object)right)
        {
            return true;
        }

        if (left == null || right == null)
        {
            return false;
        }

        return left.ValueEquals (right);
    }

    public override bool
    Equals (object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if ((object)this == obj)
        {
            return true;
        }

        // Requires an exact type match, not just assignability.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return this.ValueEquals ((LayoutItem6)obj);
    }

    public override int
    GetHashCode()
    {
        // Combines the fields with multiply-by-397 and XOR in the default unchecked context, so
        // overflow wraps; null text contributes 0.
        int hash = bounds.GetHashCode() * 397;
        hash = (hash ^ hasPrefix.GetHashCode()) * 397;
        int textHash = text != null ? text.GetHashCode() : 0;
        return (((hash ^ textHash) * 397 ^ (int)kind) * 397 ^ (int)code) * 397 ^ index;
    }
}
