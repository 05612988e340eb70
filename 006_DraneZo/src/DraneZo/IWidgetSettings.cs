/*
 * Disposable widget settings contract with settable scale, path-mode kind, hidden flag, title,
 * items, border and appearance. WithName and WithItems return an IWidgetSettings, and WithItems
 * takes a concrete List where SetItems accepts any IList.
 */
using System;
using System.Collections.Generic;

namespace DraneZo;

internal interface IWidgetSettings : IGraphicsState4, IDisposable
{
    float GetScale();

    void SetScale(float scale);

    PathMode GetKind();

    void SetKind(PathMode kind);

    bool GetHidden();

    void SetHidden(bool hidden);

    string GetTitle();

    void SetTitle(string title);

    IList<IWidgetItem> GetItems();

    void SetItems(IList<IWidgetItem> items);


    IBorderStyle GetBorder();

    void SetBorder(IBorderStyle border);

    ITextStyle GetAppearance();

    void SetAppearance(ITextStyle appearance);

    IWidgetSettings WithName(string name);

    IWidgetSettings WithItems(List<IWidgetItem> items);
}
