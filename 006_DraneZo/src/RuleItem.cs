/*
 * Base for CSS rule objects, storing the parent style sheet, the parent rule and a fixed type
 * code. Two rules are equal when their type codes match and their CSSText strings are equal.
 * GetHashCode mixes those same two values, so equal rules hash alike.
 */
using System;

internal abstract class RuleItem : ObservableModel, ICssRule, ICopyable2<RuleItem>, ICloneable
{
    private CssParent parentStyleSheet;
    private ICssRule parentRule;
    private readonly short type;

    public short Type
    {
        get
        {
            return type;
        }
    }

    internal CssParent GetStyleSheet()
    {
        return parentStyleSheet;
    }

    public StyleSheet ParentStyleSheet
    {
        get
        {
            return parentStyleSheet;
        }
    }

    public ICssRule ParentRule
    {
        get
        {
            return parentRule;
        }
    }

    public abstract string CSSText { get; set; }

    protected RuleItem(StyleSheet styleSheet, ICssRule rule, short kind)
    {
        parentStyleSheet = (CssParent)styleSheet;
        parentRule = rule;
        type = kind;
    }

    protected bool IsEquivalentTo(RuleItem other)
    {
        return string.Equals(this.CSSText, other.CSSText) && this.type == other.type;
    }

    public override int GetHashCode()
    {
        string cssText = this.CSSText;
        // The hash follows CSSText, which is settable, so changing the text of a rule held in a
        // hash-based collection strands it under its old hash. Null text counts as 0.
        int num = ((cssText != null) ? cssText.GetHashCode() : 0) * 397;
        short num2 = this.type;
        return num ^ num2.GetHashCode();
    }

    System.Object System.ICloneable.Clone()
    {
        return this.Clone();
    }

    public virtual RuleItem Clone()
    {
        // Shallow copy: the clone shares the parent style sheet and parent rule.
        return (RuleItem)this.MemberwiseClone();
    }

    public static bool operator ==(RuleItem a, RuleItem b)
    {
        // object.Equals returns true for two nulls and false when only one side is null; otherwise
        // it calls the Equals override.
        return object.Equals(a, b);
    }

    public static bool operator !=(RuleItem a, RuleItem b)
    {
        return !object.Equals(a, b);
    }

    public override bool Equals(System.Object obj)
    {
        RuleItem other = obj as RuleItem;
        bool flag = ReferenceEquals(other, null);
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            bool flag2 = ReferenceEquals(this, other);
            if (flag2)
            {
                result = true;
            }
            else
            {
                bool flag3 = other.Type != this.Type;
                if (flag3)
                {
                    result = false;
                }
                else
                {
                    result = this.IsEquivalentTo(other);
                }
            }
        }
        return result;
    }

    public override System.Type __n3f812deee7c3ee41e296e983()
    {
        return typeof(ICssRule);
    }

    /// <summary>
    /// Replaces both parent links together; the type code cannot change after construction.
    /// </summary>
    internal void SetParents(CssParent styleSheet, ICssRule rule)
    {
        parentStyleSheet = styleSheet;
        parentRule = rule;
    }
}
