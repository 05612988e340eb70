/*
 * Declares a disposable form-field input source. It has accessors for opacity, alignment,
 * visibility, name, options, border and font, plus two factory methods.
 */
using System;
using System.Collections.Generic;

internal interface IFormField : IInputSource, IDisposable
{
    float GetOpacity2();
    void SetOpacity(float opacity);
    nwd.nwf GetAlignment();
    void SetAlignment(nwd.nwf alignment);
    bool IsVisible2();
    void SetVisible2(bool visible);
    string GetName2();
    void SetName2(string name);
    IList<ize> GetOptions();
    void SetOptions(IList<ize> options);
    jdf GetBorder2();
    void SetBorder(jdf border);
    IFontMetrics GetFont();
    void SetFont(IFontMetrics font);
    /// <summary>
    /// Create is overloaded on a name string or on a concrete List of options, while SetOptions
    /// accepts any IList.
    /// </summary>
    IFormField Create(string name);
    IFormField Create(List<ize> options);
}
