/*
 * View model that always reports focus and a widget layout; its option flags trigger upper or
 * lower visits chosen by the culture's route mode.
 */
using System;

internal sealed class BindingController : ViewModelBase2, IMonitorable, ITreeWalker2, IMarker, IDisposable
{
    public BindingController(string name, IConnectionHost host, ChannelOptions options)
        : base(host)
    {
        SetText(name);
        SetAlignment(options);
    }

    public override bool IsFocused()
    {
        return true;
    }

    public override ConnectionState GetLayout()
    {
        return ConnectionState.Widget;
    }

    public override void SetOptions(bool axis, bool flip)
    {
        // Either flag first replaces the culture with its host, so the route mode below is read
        // after that change.
        if (axis | flip)
            SetCulture(GetCulture().GetHost());
        bool isDefault = GetCulture().GetRouteMode() == RouteMode.Default;
        if (axis)
        {
            Visit(isDefault ? ChannalraRex.Upper : ChannalraRex.Lower);
        }
        if (flip)
        {
            // Flip takes the direction opposite to axis, so with both flags set each direction is
            // visited once.
            Visit(isDefault ? ChannalraRex.Lower : ChannalraRex.Upper);
        }
    }
}
