/*
 * Holds hidden and visible flags, hides per graphics context, offers Show, and gives states keyed
 * by int.
 */
using System.Collections.Generic;

internal interface IVisibilityState
{
    bool IsHidden();

    void SetHidden(IGraphicsContext context, bool hidden);

    void Show();

    Dictionary<int, jpg> GetStates();

    bool IsVisible();
    void SetVisible(bool visible);
}
