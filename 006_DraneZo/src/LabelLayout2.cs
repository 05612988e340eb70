/*
 * Turns one command in formula text into a list of laid-out CommandResult items. ParseSegment
 * skips five characters, reads an optional group with TextScanner.blbj and a required group with
 * blbi. The optional group is laid out at a font size from LayoutDefaults.GetScale(), the required
 * group with the given font. ComposeLines shifts both, moves the optional part vertically relative
 * to a five-point polyline, and appends that polyline and a two-point shape built by
 * graphicsFactory. Afterwards context.ardi holds the right extent of the result and einj the last
 * consumed index.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class LabelLayout2 : BaseRenderer
{
    /// <summary>
    /// Obtained once per instance; ComposeLines uses it for both shapes.
    /// </summary>
    private readonly IGraphicsFactory graphicsFactory = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34();

    public LabelLayout2(FormulaParser toBeUsed)
        : base(toBeUsed)
    {
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsSupported()
    {
        return true;
    }

    /// <summary>
    /// Matching is an exact, case-sensitive comparison with one table string.
    /// </summary>
    public override bool Matches(string expected)
    {
        return StringTable5.Lookup(-843784789).Equals(expected);
    }

    public override List<CommandResult> ParseSegment(string text, FontSpec2 font, FormulaParser.PenPosition context, int index)
    {
        // index counts from the start of the whole text and, when the method returns, marks the
        // last character consumed.
        index += 5;
        StringBuilder result = new StringBuilder();
        // size is what blbj returns; index advances by it only when the group text it wrote into
        // result is non-empty.
        int size = TextScanner.blbj(text.Substring(index), result, false);
        string textAfterUrl = result.ToString();
        bool hasPrefix = textAfterUrl.Length > 0;
        if (hasPrefix)
        {
            index += size;
        }

        List<CommandResult> prevLine = null;
        if (textAfterUrl.Length > 0)
        {
            // Reuses the font's two other properties with a new size from
            // LayoutDefaults.GetScale(), and passes false where the required group passes eink.
            FontSpec2 tempFont = new FontSpec2(font.__n0f4e64482fe0ab4145bbc732(), font.__n751b72591fc8c3ca88f4079f(), TextScale.FromPoints(LayoutDefaults.GetScale()));
            prevLine = LayoutDefaults.ParseSegments(textAfterUrl, tempFont, context, false);
            // Clears the buffer so blbi writes the required group into an empty StringBuilder.
            result.Remove(0, result.Length);
        }

        size = TextScanner.blbi(text.Substring(index), result, false);
        // Subtracting 1 leaves index on the last character read instead of past it; for example,
        // index 10 with 4 characters consumed ends at 13.
        index += size - 1;
        textAfterUrl = result.ToString();
        List<CommandResult> urlLine = LayoutDefaults.ParseSegments(textAfterUrl, font, new FormulaParser.PenPosition(context), this.eink);
        result.Remove(0, result.Length);
        List<CommandResult> lines = this.ComposeLines(urlLine, prevLine, font.__n9f38effce59a74136c93efcb(), context.ardi);
        // Stores the right extent of the whole returned list, shapes included, as the new x
        // position.
        context.ardi = TextUtils.MeasureExtent(lines, TextUtils.Direction2.Right);
        this.einj = index;
        return lines;
    }

    /// <summary>
    /// Modifies keyLine and returns it; valueLine may be null, and otherwise its items are shifted
    /// and appended to keyLine. right is the starting x of the shapes.
    /// </summary>
    private List<CommandResult> ComposeLines(List<CommandResult> keyLine, List<CommandResult> valueLine, float spaceLen, float right)
    {
        float urlUnderlineOffset = spaceLen / 10f;
        float keyLen = TextUtils.GetLogicalLineHeight(keyLine, true);
        float urlUnderlineSpace = TextUtils.GetWidth(keyLine);
        float desiredLineLen;
        ImageElement6 urlUnderlineRectangle;
        ImageElement6 borderRectangle;
        float boderOffset;
        // For example, spaceLen 10 and keyLen 100 give desiredLineLen log10(100)/2*10 = 10, while
        // keyLen 5 gives spaceLen/2 = 5.
        if (keyLen <= spaceLen)
        {
            desiredLineLen = spaceLen / 2f;
        }
        else
        {
            desiredLineLen = (float)((global::System.Math.Log10(keyLen) / 2) * spaceLen);
        }

        float underlineSpace = desiredLineLen / 2;
        // With spaceLen 10 (so urlUnderlineOffset 1) and desiredLineLen 10 (so underlineSpace 5),
        // keyLine moves right by 7.5 + 1/1.5, about 8.17.
        TextUtils.ShiftX(keyLine, (float)((underlineSpace * 1.5) + 1d / (1.5 * urlUnderlineOffset)));
        if (valueLine != null)
        {
            TextUtils.ShiftX(valueLine, underlineSpace / 1.5f);
        }

        float componentTop = TextUtils.MeasureExtent(keyLine, TextUtils.Direction2.Down);
        // Both heights are taken from componentTop, keyLine's extent in the Down direction: one is
        // desiredLineLen less, the other keyLen plus 1 less.
        float signTop = componentTop - desiredLineLen;
        float signBottom = componentTop - keyLen - 1f;
        // Five x,y pairs: a start point offset by urlUnderlineOffset, then (right, signTop),
        // (right + underlineSpace, componentTop), and a level run at signBottom from right +
        // 1.5*underlineSpace to a point keyLine's width plus 1 further.
        urlUnderlineRectangle = this.graphicsFactory.CreateGradient(
            LayoutDefaults.GetCurrentStyle(),
            new float[]
            {
                right - urlUnderlineOffset,
                componentTop - desiredLineLen + urlUnderlineOffset,
                right,
                signTop,
                right + underlineSpace,
                componentTop,
                right + (1.5f * underlineSpace),
                signBottom,
                right + (1.5f * underlineSpace) + urlUnderlineSpace + 1f,
                signBottom
            });
        boderOffset = 0.4f;
        // Two x,y pairs spanning the polyline's first stretch, each corner moved in by 0.4.
        borderRectangle = this.graphicsFactory.CreateGradient(
            LayoutDefaults.GetCurrentStyle(),
            new float[]
            {
                right - boderOffset,
                componentTop - desiredLineLen + boderOffset,
                right + underlineSpace - boderOffset,
                componentTop + boderOffset
            });
        if (valueLine != null)
        {
            // After the shift, valueLine's Down extent lands at signTop + urlUnderlineOffset; its
            // items are then appended after keyLine's.
            float inset = signTop - TextUtils.MeasureExtent(valueLine, TextUtils.Direction2.Down) + urlUnderlineOffset;
            TextUtils.ShiftY(valueLine, inset);
            keyLine.AddRange(valueLine);
        }

        // Both wrappers take ggee() from the polyline, including the one that holds
        // borderRectangle.
        keyLine.Add(ElementFactory7.CreateShape(urlUnderlineRectangle.ggee(), new CommandResult[] { urlUnderlineRectangle }));
        keyLine.Add(ElementFactory7.CreateShape(urlUnderlineRectangle.ggee(), new CommandResult[] { borderRectangle }));
        return keyLine;
    }
}
