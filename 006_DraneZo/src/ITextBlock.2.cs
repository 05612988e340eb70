/*
 * Scene element that also carries text settings: size, line spacing, alignment, wrapping, a label,
 * a list of runs, indent and format, each readable and settable.
 */
using System;
using System.Collections.Generic;

internal interface ITextBlock : ISceneElement, IDisposable
{
    float GetTextSize();
    void SetTextSize(float value);
    float GetLineSpacing();
    void SetLineSpacing(float value);
    TextLayout.Alignment GetAlignment();
    void SetAlignment(TextLayout.Alignment value);
    bool IsWrapped();
    void SetWrapped(bool value);
    string GetLabel();
    void SetLabel(string value);
    IList<TextRun> GetRuns();
    void SetRuns(IList<TextRun> runs);
    IndentInfo GetIndent();
    void SetIndent(IndentInfo value);
    ITextStyle2 GetFormat();
    void SetFormat(ITextStyle2 value);
    /// <summary>
    /// WithLabel and WithRuns return an ITextBlock rather than void, so calls can be chained;
    /// WithRuns takes a concrete List while SetRuns takes an IList.
    /// </summary>
    ITextBlock WithLabel(string label);
    ITextBlock WithRuns(List<TextRun> runs);
}
