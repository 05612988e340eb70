/*
 * Abstract base for a font-face rule that keeps the descriptors such rules share: a family name,
 * four typed font settings and an optional set of integer ranges. Each setter validates before
 * storing. The family must not be blank and is stored unquoted, and the four typed settings refuse
 * keyword values. Serialization and emptiness are left to derived classes, and equality is by
 * reference. The nested IntRangeSet holds ordered start–end pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal abstract partial class FontDescriptorBase : ChainNodeBase, IVisitable, CssItem, Element2, IStringSerializable, IEquatable<CssItem>
{
    private string m_fontFamily;
    private FontStretch m_style;
    private FontStyle2 m_variant;
    private FontVariant m_weight;
    private FontWeight m_stretch;
    private IntRangeSet m_ranges;

    public abstract string Serialize(ISerializationOptions options);

    public abstract void SerializeTo(ISerializationOptions options, TextWriter stream);

    public abstract bool IsEmpty();

    protected FontDescriptorBase()
    {
    }

    public string RuleName => StringResolver.bsm(-1069069757);

    public CssRuleKind RuleKind => CssRuleKind.FontFace;

    public string FontFamily()
    {
        return m_fontFamily;
    }

    public void FontFamily(string value)
    {
        // Blank input is refused with ArgumentException before any unquoting happens.
        if (StringHelpers.IsBlank(value))
        {
            throw new ArgumentException(string.Format(StringResolver.bsm(-1069073051), StringResolver.bsm(-1069069742)), StringResolver.bsm(-1069069701));
        }

        // The unquoted form is stored, so a quoted and an unquoted family name end up the same.
        m_fontFamily = MarkupWriter.Unquote(value);
    }

    public FontVariant Weight()
    {
        return m_weight;
    }

    public void Weight(FontVariant value)
    {
        // Keyword values are refused with ArgumentOutOfRangeException; the Style, Stretch and
        // Variant setters apply the same rule to their own types.
        if (value.IsKeyword)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069069712));
        }

        m_weight = value;
    }

    public FontStretch Style()
    {
        return m_style;
    }

    public void Style(FontStretch value)
    {
        if (value.IsKeyword)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069069811));
        }

        m_style = value;
    }

    public FontWeight Stretch()
    {
        return m_stretch;
    }

    public void Stretch(FontWeight value)
    {
        if (value.IsKeyword)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069069798));
        }

        m_stretch = value;
    }

    public FontStyle2 Variant()
    {
        return m_variant;
    }

    public void Variant(FontStyle2 value)
    {
        if (value.GetKeyword())
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069069801));
        }

        m_variant = value;
    }

    public IntRangeSet Ranges()
    {
        return m_ranges;
    }

    public void Ranges(IntRangeSet value)
    {
        // Any set, including null, is stored without checks.
        m_ranges = value;
    }

    public bool Equals(CssItem other)
    {
        // Comparison is by identity, so two descriptors with identical fields are still unequal.
        return ReferenceEquals(this, other);
    }

    internal sealed partial class IntRangeSet : IStringSerializable, IEquatable<FontDescriptorBase.IntRangeSet>
    {
        /// <summary>
        /// Each entry is a (start, end) pair, kept in insertion order.
        /// </summary>
        private readonly List<KeyValuePair<int, int>> _flow = new List<KeyValuePair<int, int>>();

        internal IntRangeSet()
        {
        }

        internal IntRangeSet(int start, int end)
        {
            // start equal to end is accepted; only a pair with start greater than end is refused.
            if (start > end)
            {
                throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069069605), StringResolver.bsm(-1069069616));
            }

            this._flow.Add(new KeyValuePair<int, int>(start, end));
        }

        public bool Equals(FontDescriptorBase.IntRangeSet other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other == null)
            {
                return false;
            }

            // Entries are matched by index, so the same pairs in a different order compare
            // unequal.
            if (_flow.Count != other._flow.Count)
            {
                return false;
            }

            for (int i = 0; i < _flow.Count; i++)
            {
                KeyValuePair<int, int> mine = this._flow[i];
                KeyValuePair<int, int> hers = other._flow[i];
                if (mine.Key != hers.Key
                    || mine.Value != hers.Value)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
