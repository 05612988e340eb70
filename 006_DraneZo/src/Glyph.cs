/*
 * Base for glyph values with keyed equality. A subclass exposes either a Version2 through LeftKey
 * or a GlyphName through RightKey, and Equals matches the other object against that key by value
 * or by code. The == and != operators handle a null left side themselves and otherwise defer to
 * Equals.
 */
using System;

internal abstract class Glyph
{
    public static bool operator ==(Glyph a, object b)
    {
        if ((object)a == null)
        {
            if (b == null)
            {
                return true;
            }
            return false;
        }
        return a.Equals(b);
    }

    public static bool operator !=(Glyph a, object b)
    {
        if ((object)a == null)
        {
            if (b == null)
            {
                return false;
            }
            return true;
        }
        return !a.Equals(b);
    }

    /// <summary>
    /// The other object is tested as a Version2 or a GlyphName, not as a Glyph. When both keys are
    /// null, as in this base, the result is false.
    /// </summary>
    public override bool Equals(object other)
    {
        Version2 leftKey = LeftKey();
        Version2 otherLeftKey = other as Version2;
        if (leftKey != null && otherLeftKey != null)
        {
            return leftKey.GetValue() == otherLeftKey.GetValue();
        }
        GlyphName rightKey = RightKey();
        GlyphName otherRightKey = other as GlyphName;
        if (rightKey != null && otherRightKey != null)
        {
            return rightKey.GetCode() == otherRightKey.GetCode();
        }
        return false;
    }

    public virtual Version2 LeftKey()
    {
        return null;
    }

    public virtual GlyphName RightKey()
    {
        return null;
    }

    public abstract override string ToString();

    public abstract override int GetHashCode();
}
