/*
 * Disposable element node that holds text state through getter and setter pairs. The pairs cover
 * font size, alignment, visibility, text, runs, format and metrics. CreateChild builds another
 * context of this interface from either plain text or a list of runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IScriptContext : IElementNode3, System.IDisposable
{
    float GetFontSize();

    void SetFontSize(float size);

    ybz.yca GetAlignment();

    void SetAlignment(ybz.yca alignment);

    bool IsVisible();

    void SetVisible(bool visible);

    string GetText();

    void SetText(string text);

    System.Collections.Generic.IList<ncx> GetRuns();

    /// <summary>
    /// This setter accepts any IList, while the run-based CreateChild requires a concrete List.
    /// </summary>
    void SetRuns(System.Collections.Generic.IList<ncx> runs);

    vxn GetFormat();

    void SetFormat(vxn format);

    ITextMetrics GetMetrics();

    void SetMetrics(ITextMetrics metrics);

    IScriptContext CreateChild(string text);

    IScriptContext CreateChild(System.Collections.Generic.List<ncx> runs);
}
