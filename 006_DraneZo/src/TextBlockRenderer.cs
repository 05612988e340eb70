/*
 * Turns a TextFont into text settings and pushes each one into the shared resources through efxo.
 * ApplyFont emits one PlacementSettings. ApplyScaledFont emits a LabeledToken and, for unequal or
 * negative scale factors, also a FloatPairSetting that holds horizontal and vertical sizes. Both
 * methods start from the font size multiplied by 0.32.
 */
using System;using DraneZo;
using System.Drawing;
internal sealed class TextBlockRenderer : ContextBase2
{
    internal TextMeasurer4 measurer;

    public TextBlockRenderer(IPageContent content)
        : base(content)
    {
        measurer = new TextMeasurer4();
    }

    public void ApplyFont(TextFont font)
    {
        // Example: a 10-point font gives 3.2. If the context's chzz() returns 2, the size becomes
        // 6.4. A factor of exactly 1 leaves the size unchanged.
        System.Single size = font.GetSize() * 0.32f;
        if (context.__nc6b9edfffd8fcfe60832fce1().chzz() != 1)
        {
            size *= context.__nc6b9edfffd8fcfe60832fce1().chzz();
        }
        PlacementSettings settings = new PlacementSettings();
        settings.SetVertical(size);
        System.Int32 key = ColorConverter.FindKey(font.GetFontName());
        settings.SetPitch(1);
        settings.SetGlyphIndex(key);
        settings.SetBold(font.IsItalic());
        settings.SetItalic(font.IsBold());
        settings.IsEnabled = true;
        resources.efxo(settings);
    }

    public void ApplyScaledFont(TextFont font, System.Single widthFactor, System.Single heightFactor)
    {
        LabeledToken token = new LabeledToken();
        token.SetMode(1);
        token.SetLimit(font.GetSize() * 0.32f);
        // The limit is rescaled only for uniform, positive scaling other than 1. For example, size
        // 10 with both factors 1.5 gives 10 × 1.5 × 0.32 = 4.8. Otherwise the unscaled 3.2-style
        // limit stays.
        if (widthFactor == heightFactor)
        {
            if (heightFactor != 1 && heightFactor > 0)
            {
                token.SetLimit(font.GetSize() * heightFactor * 0.32f);
            }
        }
        System.Int32 key = ColorConverter.FindKey(font.GetFontName());
        token.SetPriority(key);
        token.SetBold(font.IsItalic());
        token.SetWide(font.IsBold());
        token.IsEnabled = true;
        resources.efxo(token);
        // The extra spacing setting is emitted when the factors differ, or when they are equal and
        // negative. Equal positive factors are already fully covered by the token's limit.
        if (widthFactor != heightFactor || widthFactor == heightFactor && widthFactor < 0)
        {
            // A regular-style copy of the font is used, so the width measure below comes from the
            // regular weight whatever the font's style.
            TextFont regular = FontConfiguration.GetInstance().CreateFormat(font.GetFontName(), font.GetSize(), System.Drawing.FontStyle.Regular);
            TemporaryFontLoader loader = new TemporaryFontLoader();
            System.Drawing.Font systemFont = FontResolver.CreateFont(regular, loader);
            TextMeasurer2 charMeasurer = new TextMeasurer2();
            charMeasurer.MeasureCharWidth(' ', systemFont);
            systemFont.Dispose();
            // Width: the regular font's 'm' width × widthFactor × 0.32, converted from points to
            // millimetres, then × 0.75 / 10. Height does the same with the font size ×
            // heightFactor. For example, size 10 and heightFactor 2 give 6.4 points before
            // conversion.
            System.Single width = PageGeometry.PointsToMillimeters(regular.GetCharWidth('m') * widthFactor * 0.32f) * 0.75f / 10.0f;
            System.Single height = PageGeometry.PointsToMillimeters(font.GetSize() * heightFactor * 0.32f) * 0.75f / 10.0f;
            FloatPairSetting spacing;
            spacing = new FloatPairSetting();
            spacing.SetFirstValue(width);
            spacing.SetSecondValue(height);
            spacing.IsEnabled = true;
            resources.efxo(spacing);
        }
    }
}
