/*
 * Holds a connector's scale, start and end points, brush and enabled flag on top of a loaded
 * document block. Both constructors set the three references to null, leaving scale at zero and
 * the flag false. Every setter is private, so only this class can change them. ParseKind turns an
 * integer into a CharacterClass.
 */
using System;

internal sealed partial class Connector : DataBlock2, ISwitchable
{
    private float scale;
    private CounterMap startPoint;
    private CounterMap endPoint;
    private TimeSegment brush;
    private bool enabled;

    internal Connector(DocumentLoader7 doc) : base(doc)
    {
        SetBrush(null);
        SetEndPoint(null);
        SetStartPoint(null);
    }

    internal Connector(DocumentLoader7 doc, uint doc_ofs, uint doc_gen, uint doc_stream_length) : base(doc, doc_ofs, doc_gen, doc_stream_length)
    {
        SetBrush(null);
        SetEndPoint(null);
        SetStartPoint(null);
    }

    internal float GetScale()
    {
        return scale;
    }

    internal CounterMap GetStartPoint()
    {
        return startPoint;
    }

    private void SetStartPoint(CounterMap value)
    {
        startPoint = value;
    }

    internal CounterMap GetEndPoint()
    {
        return endPoint;
    }

    private void SetEndPoint(CounterMap value)
    {
        endPoint = value;
    }

    internal TimeSegment GetBrush()
    {
        return brush;
    }

    private void SetBrush(TimeSegment value)
    {
        brush = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    public static CharacterClass ParseKind(int v)
    {
        // Only 0 through 4 are accepted: 3 casts to (CharacterClass)3, while -1 or 5 throw an
        // ArgumentException with the value formatted into the message.
        if ((0 > v) || (4 < v))
            throw new ArgumentException(String.Format(StringDecoder2.GetString(1580478692), (object)v));
        return (CharacterClass)v;
    }
}
