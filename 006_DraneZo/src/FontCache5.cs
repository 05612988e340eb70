/*
 * Resolves font family names against the installed families and turns style requests from an
 * owning graphics context into new text runs. The static constructor runs once, before first use,
 * and fills a shared name-to-family table. Because PreferScaling is set to true before its loop,
 * the ratio-keyed table and the primary and secondary reference runs are not filled there. Most
 * instance setters follow one path: read the primary or secondary run through GetCurrentFont,
 * rebuild it through CreateFont with new style bits or a new size, and store it back through
 * SetCurrentFont. Runs that come from a source are usually left as they are, or cloned and
 * rescaled instead of rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Drawing.Text;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

internal class FontCache5 : IStyleSetter
{
    /// <summary>
    /// When true, SetHitMode rescales a run through ApplyScale; when false, it swaps in a cached
    /// installed font found through CloneFontForSize.
    /// </summary>
    public static bool PreferScaling;
    
    /// <summary>
    /// Keyed by family.GetName(0); shared by every instance and read by ResolveFamilyName.
    /// </summary>
    protected static readonly Dictionary<string, FontFamily> FamilyByName;
    /// <summary>
    /// Keys are advance-to-size ratios. SortedList keeps them in ascending order, and
    /// FindScaledFont's walk depends on that order.
    /// </summary>
    protected static readonly SortedList<float, TextRun2> ScaledFonts;
    
    /// <summary>
    /// Compared against a requested ratio, within ScaleTolerance, before the sorted table is
    /// searched.
    /// </summary>
    public static float PrimaryScale;
    
    internal static TextRun2 PrimaryFont;
    
    public static float SecondaryScale;
    
    internal static TextRun2 SecondaryFont;
    
    /// <summary>
    /// Half-width of the match window in FindScaledFont: with 0.01, a requested ratio of 0.605
    /// matches a stored scale from 0.595 to 0.615.
    /// </summary>
    public static float ScaleTolerance;
    
    private static ItemSettings cachedSettings;
    
    /// <summary>
    /// Every read and write of the current text, stroke and slot fonts, the image lookup and error
    /// reporting goes through this context.
    /// </summary>
    internal IGraphicsContext3 Owner;

    
    public FontCache5(IGraphicsContext3 owner)
    {
        this.Owner = owner;
    }
    
    #region Static Constructor
    
    static FontCache5()
    {
        FontCache5.PreferScaling = true;
        FontCache5.FamilyByName = new Dictionary<string, FontFamily>();
        FontCache5.ScaledFonts = new SortedList<float, TextRun2>();
        FontCache5.ScaleTolerance = 0.01f;
        foreach (FontFamily family in FontFamily.Families)
        {
            // Only the first family seen under a given name is kept, so Add cannot throw on a
            // duplicate name.
            if (!FontCache5.FamilyByName.ContainsKey(family.GetName(0)))
            {
                FontCache5.FamilyByName.Add(family.GetName(0), family);
                if (!FontCache5.PreferScaling)
                {
                    TextRun2 run = new TextRun2(FontConfiguration.GetInstance().CreateFormat(family.GetName(0), (float)EditorDefaults.FontSize, EditorDefaults.DefaultFontStyle));
                    // The ratio is independent of point size, e.g. an advance of 6 at size 10
                    // gives 0.6.
                    float scale = (run.GetAdvance() / run.GetFontSize());
                    // Families whose names contain any of these three substrings are left out of
                    // the ratio table.
                    if (family.GetName(0).IndexOf(StringDecoder2.GetString(1580719029)) == -1 && family.GetName(0).IndexOf(StringDecoder2.GetString(1580498421)) == -1 && family.GetName(0).IndexOf(StringDecoder2.GetString(1580498404)) == -1)
                    {
                        // When two families share a ratio, the first one stays in the table.
                        if (!FontCache5.ScaledFonts.ContainsKey(scale))
                        {
                            FontCache5.ScaledFonts.Add(scale, run);
                        }
                        // The else-if means one run can become the primary or the secondary
                        // reference, never both.
                        if (run.GetName().IndexOf(StringDecoder2.GetString(1580498014)) != -1)
                        {
                            FontCache5.PrimaryScale = scale;
                            FontCache5.PrimaryFont = run;
                        }
                        else if (run.GetName().IndexOf(StringDecoder2.GetString(1580727311)) != -1)
                        {
                            FontCache5.SecondaryScale = scale;
                            FontCache5.SecondaryFont = run;
                        }
                    }
                }
            }
        }
    }
    
    #endregion
    
    #region All Methods
    
    /// <summary>
    /// Acts on the text style when the owner is enabled and on the stroke style otherwise, and does
    /// nothing if the selected flag already has the requested value. Source-backed runs are cloned;
    /// other runs are rebuilt from their name, size and style, so SetSelected works on a new run
    /// before it is stored.
    /// </summary>
    public virtual void SetBold(bool selected)
    {
        if (this.Owner.IsEnabled())
        {
            if (this.Owner.GetTextStyle().IsSelected() != selected)
            {
                TextRun2 current = this.Owner.GetTextStyle();
                TextRun2 updated;
                if (current.IsFromSource())
                {
                    updated = current.Clone();
                }
                else
                {
                    updated = new TextRun2(this.CreateFont(current.GetName(), current.GetFontSize(), current.GetTextFont().GetStyle()));
                    // The alternate-metrics flag is taken from the owner's current text style.
                    updated.SetAltMetrics(this.Owner.GetTextStyle().HasAltMetrics());
                }
                updated.SetSelected(selected);
                this.Owner.SetTextStyle(updated);
            }
        }
        else if (this.Owner.GetStrokeStyle().IsSelected() != selected)
        {
            TextRun2 current = this.Owner.GetStrokeStyle();
            TextRun2 updated;
            if (current.IsFromSource())
            {
                updated = current.Clone();
            }
            else
            {
                updated = new TextRun2(this.CreateFont(current.GetName(), current.GetFontSize(), current.GetTextFont().GetStyle()));
                // The alternate-metrics flag is copied from the stroke style itself.
                updated.SetAltMetrics(current.HasAltMetrics());
            }
            updated.SetSelected(selected);
            this.Owner.SetStrokeStyle(updated);
        }
    }
    
    /// <summary>
    /// A numeric name first asks the owner's image for a matching run. If that fails, or the name
    /// is not numeric, the family is resolved and a run is built from the bold and italic bits. A
    /// negative size keeps the current size of the chosen slot, e.g. -1 becomes the current run's
    /// size.
    /// </summary>
    public virtual void SetFontStyle(string name, bool bold, bool italic, float size, bool altMetrics, bool primary)
    {
        TextRun2 font = null;
        int number;
        if (int.TryParse(name, out number))
        {
            font = this.Owner.GetImage().FindFont(name, bold, italic, size, altMetrics);
        }
        if (font == null)
        {
            int style = FontCache5.GetStyleBits(bold, italic);
            // allowMissing is false, so a fallback name with a substitution report comes back
            // instead of null.
            name = this.ResolveFamilyName(name, false, altMetrics);
            if (size < 0)
            {
                size = this.GetCurrentFont(primary).GetFontSize();
            }
            font = new TextRun2(this.CreateFont(name, size, (FontStyle) style));
        }
        this.SetCurrentFont(font, primary);
    }
    
    /// <summary>
    /// The name is resolved, with a possible substitution report, even for source-backed runs, but
    /// only other runs are replaced; their size and style are kept.
    /// </summary>
    public virtual void SetFontFamily(string name, bool primary)
    {
        TextRun2 current = this.GetCurrentFont(primary);
        name = this.ResolveFamilyName(name, false, current.HasAltMetrics());
        if (!current.IsFromSource())
        {
            this.SetCurrentFont(new TextRun2(this.CreateFont(name, current.GetFontSize(), current.GetTextFont().GetStyle())), primary);
        }
    }
    
    /// <summary>
    /// Replaces size and both style bits while keeping the family name.
    /// </summary>
    public virtual void SetDecoration(bool italic, bool bold, float size, bool primary)
    {
        int style = FontCache5.GetStyleBits(bold, italic);
        TextRun2 current = this.GetCurrentFont(primary);
        if (!current.IsFromSource())
        {
            this.SetCurrentFont(new TextRun2(this.CreateFont(current.GetName(), size, (FontStyle) style)), primary);
        }
    }
    
    /// <summary>
    /// Keeps name and size and replaces only the bold and italic bits.
    /// </summary>
    public virtual void SetFlags(bool italic, bool bold, bool primary)
    {
        int style = FontCache5.GetStyleBits(bold, italic);
        TextRun2 current = this.GetCurrentFont(primary);
        if (!current.IsFromSource())
        {
            this.SetCurrentFont(new TextRun2(this.CreateFont(current.GetName(), current.GetFontSize(), FontCache5.ToFontStyle(style))), primary);
        }
    }
    
    /// <summary>
    /// Keeps the current bold state and sets italic, e.g. a bold run with italic true gives 3,
    /// Bold|Italic.
    /// </summary>
    public virtual void SetPairFlags(bool italic, bool primary)
    {
        int style = 0;
        TextRun2 current = this.GetCurrentFont(primary);
        if (!current.IsFromSource())
        {
            if (current.GetTextFont().IsBold())
            {
                if (italic)
                {
                    style = 3;
                }
                else
                {
                    style = 1;
                }
            }
            else if (italic)
            {
                style = 2;
            }
            else
            {
                style = 0;
            }
            this.SetCurrentFont(new TextRun2(this.CreateFont(current.GetName(), current.GetFontSize(), FontCache5.ToFontStyle(style))), primary);
        }
    }
    
    /// <summary>
    /// Mirror of SetPairFlags: keeps the current italic state and sets bold, e.g. an italic run
    /// with bold false gives 2.
    /// </summary>
    public virtual void SetBoldStyle(bool bold, bool primary)
    {
        int style = 0;
        TextRun2 current = this.GetCurrentFont(primary);
        if (!current.IsFromSource())
        {
            if (current.GetTextFont().IsItalic())
            {
                if (bold)
                {
                    style = 3;
                }
                else
                {
                    style = 2;
                }
            }
            else if (bold)
            {
                style = 1;
            }
            else
            {
                style = 0;
            }
            this.SetCurrentFont(new TextRun2(this.CreateFont(current.GetName(), current.GetFontSize(), FontCache5.ToFontStyle(style))), primary);
        }
    }
    
    /// <summary>
    /// Runs with alternate metrics only have their size set in place, and no new run is stored.
    /// Other runs are built at the absolute size, and a negative request is applied afterwards
    /// through Negate. For example, -12 builds at 12 and then negates.
    /// </summary>
    public virtual void SetScaleEnabled(float size, bool primary)
    {
        TextRun2 font = this.GetCurrentFont(primary);
        if (font.HasAltMetrics())
        {
            font.SetFontSize(size);
            return;
        }
        float absoluteSize = Math.Abs(size);
        if (font.IsFromSource())
        {
            // A source-backed run that is not Scalable is passed on unchanged, yet still negated
            // and stored.
            if (font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Scalable))
            {
                font = font.Clone();
                font.Rescale(absoluteSize);
            }
        }
        else
        {
            font = new TextRun2(this.CreateFont(font.GetName(), absoluteSize, FontCache5.ToFontStyle(font.GetStyleFlags())));
        }
        if (size < 0f)
        {
            font.Negate();
        }
        this.SetCurrentFont(font, primary);
    }
    
    /// <summary>
    /// Bold and italic bits come from substrings of the requested name itself. The result always
    /// goes to the primary slot, and the fallback is the non-alternate name.
    /// </summary>
    public void SetFontFamilySize(string name, float size)
    {
        int style = FontCache5.GetStyleBits(name);
        name = this.ResolveFamilyName(name, false, false);
        if (size < 0f)
        {
            size = this.GetCurrentFont(true).GetFontSize();
        }
        this.SetCurrentFont(new TextRun2(this.CreateFont(name, size, FontCache5.ToFontStyle(style))), true);
    }
    
    /// <summary>
    /// Runs without a source node are ignored. Primary and Secondary kinds with blocks first get
    /// their advance set to the average block depth.
    /// </summary>
    public virtual void SetHitMode(TextRun2 font, bool primary)
    {
        if (font.GetTextSourceNode() == null)
        {
            return;
        }
        if (font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Primary) || font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Secondary))
        {
            if (font.GetTextSourceNode().GetBlocks().Count > 0)
            {
                FontCache5.ApplyAverageScale(font, font.GetTextSourceNode().GetBlocks());
            }
        }
        if (FontCache5.PreferScaling)
        {
            font = this.ApplyScale(font, primary);
        }
        else
        {
            // The substitute keeps the original source node, so later calls still see where the
            // run came from.
            TextRun2 replacement = this.CloneFontForSize(font);
            replacement.SetTextSourceNode(font.GetTextSourceNode());
            font = replacement;
        }
        this.SetCurrentFont(font, primary);
    }
    
    /// <summary>
    /// Switches between two fixed family names according to whether alternate metrics are wanted.
    /// It passes IsSpecialKind in the bold position and HasMultipleParts in the italic position.
    /// When the run already matches the requested state, nothing changes.
    /// </summary>
    public virtual void SetOutline(bool enabled, bool primary)
    {
        TextRun2 current = this.GetCurrentFont(primary);
        if (!current.HasAltMetrics() & enabled)
        {
            this.SetFontStyle(StringDecoder2.GetString(1580727886), current.IsSpecialKind(), current.HasMultipleParts(), current.GetFontSize(), enabled, primary);
            return;
        }
        if (current.HasAltMetrics() && !enabled)
        {
            this.SetFontStyle(StringDecoder2.GetString(1580727311), current.IsSpecialKind(), current.HasMultipleParts(), current.GetFontSize(), enabled, primary);
            return;
        }
    }
    
    /// <summary>
    /// Changes the current run in place; SetCurrentFont is not called.
    /// </summary>
    public virtual void SetShadow(bool enabled, bool primary)
    {
        this.GetCurrentFont(primary).SetAltMetrics(enabled);
    }
    
    /// <summary>
    /// Continues only for runs with alternate metrics that are not source-backed. The new size is
    /// the current size times SeventyTwoOverValue(spacing) divided by the advance; for example, 6
    /// over an advance of 5 turns size 10 into 12.
    /// </summary>
    public virtual void SetSpacingEnabled(float spacing, bool primary)
    {
        TextRun2 font = this.GetCurrentFont(primary);
        if (!font.HasAltMetrics() || font.IsFromSource())
        {
            return;
        }
        font.EnsureMetrics();
        float absoluteSize;
        MarkerKind kind;
        // Descent and leading are read before the rebuild and copied onto the new run after it is
        // stored.
        float descent = font.GetDescent();
        float leading = font.GetLeading();
        float ratio = PageGeometry.SeventyTwoOverValue(spacing) / font.GetAdvance();
        float newSize = font.GetTextFont().GetSize() * ratio;
        absoluteSize = Math.Abs(newSize);
        if (font.IsFromSource())
        {
            kind = font.GetTextSourceNode().GetDescriptor().GetKind();
            if (kind.Equals(MarkerKind.Scalable))
            {
                font = font.Clone();
                font.Rescale(absoluteSize);
            }
        }
        else
        {
            // The rebuild uses the absolute size; a negative result is restored through Negate
            // below.
            font = new TextRun2(this.CreateFont(font.GetName(), absoluteSize, FontCache5.ToFontStyle(font.GetStyleFlags())));
        }
        if (newSize < 0f)
        {
            font.Negate();
        }
        this.SetCurrentFont(font, primary);
        font.SetDescent(descent);
        font.SetLeading(leading);
    }
    
    public virtual void SetLevel(int level, bool primary)
    {
        int value = level;
        float scale = ColorConverter.GetScale(value);
    }
    
    public virtual void SetWidthEnabled(float width, bool primary)
    {
    }
    
    /// <summary>
    /// Primary and Secondary kinds are rescaled with 0, others to the size of the run currently in
    /// the slot. The same object is changed and returned.
    /// </summary>
    protected internal TextRun2 ApplyScale(TextRun2 font, bool primary)
    {
        if (font.GetTextSource().GetDescriptor().GetKind().Equals(MarkerKind.Primary) || font.GetTextSource().GetDescriptor().GetKind().Equals(MarkerKind.Secondary))
        {
            font.Rescale(0f);
            return font;
        }
        float size = this.GetCurrentFont(primary).GetFontSize();
        font.Rescale(size);
        return font;
    }
    
    /// <summary>
    /// Bit 1 is bold and bit 2 is italic, matching FontStyle.Bold and FontStyle.Italic, so bold
    /// plus italic gives 3.
    /// </summary>
    private static int GetStyleBits(bool bold, bool italic)
    {
        int style = 0;
        if (italic)
        {
            style = 2;
        }
        if (bold)
        {
            style |= 1;
        }
        return style;
    }
    
    /// <summary>
    /// Sets the bits when the name contains the bold or italic marker substrings; both markers give
    /// 3.
    /// </summary>
    private static int GetStyleBits(string name)
    {
        int style = 0;
        if (name.IndexOf(StringDecoder2.GetString(1581192569)) != -1)
        {
            style |= 1;
        }
        if (name.IndexOf(StringDecoder2.GetString(1581192461)) != -1)
        {
            style |= 2;
        }
        return style;
    }
    
    /// <summary>
    /// Tries an exact key first, then scans in dictionary order for the first family name that
    /// contains the request or is contained in it. An empty request matches the first non-empty
    /// name, because IndexOf of an empty string returns 0. With no match, it returns a fallback and
    /// reports the substitution, or returns null when allowMissing is true.
    /// </summary>
    internal string ResolveFamilyName(string name, bool allowMissing, bool alternate)
    {
        string familyName;
        object family = (FontFamily)null;
        if (FontCache5.FamilyByName.ContainsKey(name))
        {
            family = FontCache5.FamilyByName[name];
        }
        if (family == null)
        {
            foreach (string key in FontCache5.FamilyByName.Keys)
            {
                familyName = FontCache5.FamilyByName[key].GetName(0);
                if (!familyName.Equals(string.Empty) && familyName.IndexOf(name) != -1)
                {
                    string partialMatch = familyName;
                    return partialMatch;
                }
                if (!familyName.Equals(string.Empty) && name.IndexOf(familyName) != -1)
                {
                    string containedMatch = familyName;
                    return containedMatch;
                }
            }
            if (!allowMissing)
            {
                string fallback = StringDecoder2.GetString(1580727311);
                if (alternate)
                {
                    fallback = StringDecoder2.GetString(1580727886);
                }
                this.ReportSubstitution(name, fallback);
                return fallback;
            }
        }
        else
        {
            return ((FontFamily) family).GetName(0);
        }
        return (string)null;
    }
    
    /// <summary>
    /// Scalable runs are first rescaled to 12 in place. Primary and Secondary kinds get the fixed
    /// fallback family at the same size in Regular style. Others get the cached font whose ratio is
    /// nearest at or above their own.
    /// </summary>
    public TextRun2 CloneFontForSize(TextRun2 font)
    {
        if (font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Scalable))
        {
            font.Rescale(12f);
        }
        if (font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Primary) || font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Secondary))
        {
            return new TextRun2(this.CreateFont(StringDecoder2.GetString(1580727311), font.GetFontSize(), FontStyle.Regular));
        }
        TextRun2 match = FontCache5.FindScaledFont(font.GetAdvance() / font.GetFontSize());
        if (font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Primary) || font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Secondary))
        {
            if (font.GetFontSize() != match.GetFontSize())
            {
                return new TextRun2(this.CreateFont(match.GetName(), font.GetFontSize(), FontCache5.ToFontStyle(match.GetStyleFlags())));
            }
            return match;
        }
        // Scalable runs pass their style flags on to the matched run.
        if (font.GetTextSourceNode().GetDescriptor().GetKind().Equals(MarkerKind.Scalable))
        {
            match.SetStyleFlags(font.GetStyleFlags());
        }
        return match;
    }
    
    /// <summary>
    /// Primary and secondary matches within tolerance come back as clones. Otherwise the ascending
    /// keys are walked until the first key at or above the requested ratio, e.g. keys 0.5, 0.6, 0.7
    /// with 0.62 give 0.7. A ratio above every key ends on the largest key. The table entry itself
    /// is returned.
    /// </summary>
    internal static TextRun2 FindScaledFont(float scale)
    {
        if (FontCache5.PrimaryScale >= scale - FontCache5.ScaleTolerance && FontCache5.PrimaryScale <= scale + FontCache5.ScaleTolerance)
        {
            return FontCache5.PrimaryFont.Clone();
        }
        if (FontCache5.SecondaryScale >= scale - FontCache5.ScaleTolerance && FontCache5.SecondaryScale <= scale + FontCache5.ScaleTolerance)
        {
            return FontCache5.SecondaryFont.Clone();
        }
        float key = 0f;
        IEnumerator<float> keys = FontCache5.ScaledFonts.Keys.GetEnumerator();
        while (keys.MoveNext())
        {
            key = keys.Current;
            TextRun2 candidate = FontCache5.ScaledFonts[key];
            if (scale <= key)
            {
                break;
            }
        }
        return FontCache5.ScaledFonts[key];
    }
    
    /// <summary>
    /// Casts the run's style flags straight to FontStyle.
    /// </summary>
    public virtual TextFont ToFontObject(TextRun2 font)
    {
        return this.CreateFont(font.GetName(), font.GetFontSize(), (FontStyle) font.GetStyleFlags());
    }
    
    /// <summary>
    /// Slot reads and writes are virtual, so every setter's source and target can be redirected
    /// together.
    /// </summary>
    internal virtual TextRun2 GetCurrentFont(bool primary)
    {
        return this.Owner.GetFont(primary);
    }
    
    internal virtual void SetCurrentFont(TextRun2 font, bool primary)
    {
        this.Owner.SetFont(font, primary);
    }
    
    /// <summary>
    /// Only source-backed runs change. A state in slot 32 sets the advance directly. Otherwise the
    /// advance is the summed block depth divided by 4 and then by the block count, e.g. four blocks
    /// of depth 8 give 32 / 4 / 4 = 2. Each block is cast to SlotState, so any other element type
    /// throws.
    /// </summary>
    public static void ApplyAverageScale(TextRun2 font, IList<BlockBase> blocks)
    {
        if (!font.IsFromSource())
        {
            return;
        }
        float depth;
        if (font.GetTextSourceNode().GetSlot(32) != null)
        {
            depth = ((SlotState) font.GetTextSourceNode().GetSlot(32)).GetDepth();
            font.SetAdvance(depth);
            return;
        }
        float total = 0f;
        foreach (SlotState block in blocks)
        {
            total += block.GetDepth();
        }
        float average = total / 4f / blocks.Count;
        font.SetAdvance(average);
    }
    
    [STAThread]
    public static void Main(string[] args)
    {
        object families = FontFamily.Families;
    }
    
    /// <summary>
    /// Values outside 1 to 3, such as 0 or 4, give Regular.
    /// </summary>
    public static FontStyle ToFontStyle(int style)
    {
        switch (style)
        {
            case 1:
                return FontStyle.Bold;
            case 2:
                return FontStyle.Italic;
            case 3:
                return FontStyle.Bold | FontStyle.Italic;
            default:
                return FontStyle.Regular;
        }
    }
    
    /// <summary>
    /// A substitution is reported only when neither the requested name nor the returned font name
    /// contains the other. A returned name that merely extends the requested one is not reported.
    /// </summary>
    public TextFont CreateFont(string name, float size, FontStyle style)
    {
        if (name == null)
        {
            Console.WriteLine();
        }
        TextFont font = FontConfiguration.GetInstance().CreateFormat(name, size, style);
        if (!font.GetFontName().Contains(name))
        {
            if (!name.Contains(font.GetFontName()))
            {
                this.ReportSubstitution(name, font.GetFontName());
            }
        }
        return font;
    }
    
    /// <summary>
    /// The message joins a prefix, the requested name and a separator; the detail names the font
    /// actually used.
    /// </summary>
    private void ReportSubstitution(string requested, string actual)
    {
        this.Owner.GetBrush().ReportError(StringDecoder2.GetString(1580667938) + requested + StringDecoder2.GetString(1581192451), StringDecoder2.GetString(1581192493) + actual);
    }
    
    /// <summary>
    /// Reads a resource from the calling assembly fully into memory, then parses it with
    /// TrueTypeFontReader. The stream is disposed by the using block after Read3 returns.
    /// </summary>
    private ItemSettings LoadDefaultFont()
    {
        byte[] data = null;
        Assembly assembly = Assembly.GetCallingAssembly();
        using (Stream stream = Environment2.OpenResource(StringDecoder2.GetString(1581192500), StringDecoder2.GetString(1581192663), assembly))
        {
            byte[] bytes = UtilityHelpers.ReadAllBytes(stream);
            data = bytes;
            TrueTypeFontReader reader = new TrueTypeFontReader();
            return reader.Read3((StreamSourceBase)new ByteArrayStream(data), StringDecoder2.GetString(1581188413));
        }
    }
    
    #endregion
}
