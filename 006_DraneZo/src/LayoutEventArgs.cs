/*
 * Event data for one layout step, holding the context, source range, script value, layout element,
 * timestamp, dispatch route and font request it was created with. The entry list is built from the
 * context's entries the first time it is asked for. The source, coordinates and style accessors
 * all read from the first item of that list.
 */
using System;

internal sealed class LayoutEventArgs : EventArgs
{
    private readonly Context6 _context;
    private readonly SourceRange _range;
    private readonly ScriptValue2 _value;
    private ReadOnlyEntryList _renderer;
    private DispatchRoute _state;
    private FontRequest2 _options;
    private ElementBase _layout;
    private long _timestamp;

    internal LayoutEventArgs(Context6 context, ElementBase layout, SourceRange range, ScriptValue2 value, long timestamp, DispatchRoute state, FontRequest2 options)
    {
        _context = context;
        SetLayout(layout);
        _range = range;
        _value = value;
        SetTimestamp(timestamp);
        SetState(state);
        SetOptions(options);
    }

    internal DispatchRoute GetState()
    {
        return _state;
    }

    private void SetState(DispatchRoute value)
    {
        _state = value;
    }

    internal FontRequest2 GetOptions()
    {
        return _options;
    }

    private void SetOptions(FontRequest2 value)
    {
        _options = value;
    }

    internal ReadOnlyEntryList GetRenderer()
    {
        // The list is built once on first use and cached, so later calls return the same instance.
        if (_renderer == null)
        {
            _renderer = new ReadOnlyEntryList(_context, _range, _context.entries, _value);
        }
        return _renderer;
    }

    internal ElementBase GetLayout()
    {
        return _layout;
    }

    private void SetLayout(ElementBase value)
    {
        _layout = value;
    }

    internal SourceRange GetSource()
    {
        return GetFirstItem().GetDescriptor();
    }

    internal long GetTimestamp()
    {
        return _timestamp;
    }

    private void SetTimestamp(long value)
    {
        _timestamp = value;
    }

    internal BindingContext GetFirstItem()
    {
        // Because this reads element 0, GetSource, GetCoordinates and GetStyle all need the entry
        // list to hold at least one item.
        return GetRenderer()[0];
    }

    internal ChainEntryList GetCoordinates()
    {
        return GetFirstItem().GetView();
    }

    internal ScriptValue2 GetStyle()
    {
        return GetFirstItem().GetOptions();
    }
}
