using System;

using System.Collections.Generic;

using DraneZo;

/// <summary>
/// A text layer with size, alignment, wrapping, runs and font. CreateChild takes either plain text
/// or a ready list of runs. Each child is an ITextLayer, and so is disposable.
/// </summary>
internal interface ITextLayer : System.IDisposable, ILayer {
    float GetWidth();
    void SetWidth(float value);
    float GetHeight();
    void SetHeight(float value);
    gga.ggc GetAlignment();
    void SetAlignment(gga.ggc value);
    bool IsWrapped();
    void SetWrapped(bool value);
    string GetPosition();
    void SetPosition(string value);
    IList<aamk> GetRuns();
    void SetRuns(IList<aamk> value);
    rbv GetFont();
    void SetFont(rbv value);
    ITextMetrics2 GetMetrics();
    void SetMetrics(ITextMetrics2 value);
    ITextLayer CreateChild(string text);
    ITextLayer CreateChild(List<aamk> runs);
}
