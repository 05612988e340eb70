/*
 * Disposable form builder whose scale, bounds, visibility, title, item list, style and layout are
 * each read and set through paired methods. Derive produces another builder from either a new
 * title or a new item list.
 */
using System;
using System.Collections.Generic;

internal interface IFormBuilder : wsx, IDisposable
{
    float GetScale();

    void SetScale(float scale);

    brq.brs GetBounds();

    void SetBounds(brq.brs bounds);

    bool GetVisible();

    void SetVisible(bool visible);

    string GetTitle();

    void SetTitle(string title);

    IList<ccf> GetItems();

    void SetItems(IList<ccf> items);

    nvb GetStyle();

    void SetStyle(nvb style);

    ITextMetrics2 GetLayout();

    void SetLayout(ITextMetrics2 layout);

    IFormBuilder Derive(string title);

    IFormBuilder Derive(List<ccf> items);
}
