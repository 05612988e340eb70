using System;

/// <summary>
/// Factory implementation for creating events, error events and listener entries.
/// </summary>
internal sealed class ElementFactory14 : BuilderBase, ILogSink3
{
    /// <summary>Creates a new event of the given type.</summary>
    public DomEvent Log(string a)
    {
        return DomEvent.Create(a);
    }

    /// <summary>Creates a new error event for the given exception.</summary>
    public DomEvent LogException(System.Exception a, bool b)
    {
        // The bubbles flag is set on the error info before the error event is built around it.
        ParseError2.ErrorInfo info = new ParseError2.ErrorInfo();
        info.SetBubbles(b);
        return new ParseError2(a, info);
    }

    /// <summary>Creates a new listener entry from a string.</summary>
    public IEventListener CreateEntryFromString(DocumentSession2 a, EventTarget b, string c)
    {
        // A string source gives a LabelledElement and an object source gives a BindingHandle; both
        // get the session and target.
        return new LabelledElement(a, b, c);
    }

    /// <summary>Creates a new listener entry from an object.</summary>
    public IEventListener CreateEntryFromObject(DocumentSession2 a, EventTarget b, object c)
    {
        return new BindingHandle(a, b, c);
    }
}
