/// <summary>
/// Serves as a base for stepwise readers by holding a Level set by the constructor, a Stage
/// session, a byte payload, a position and an integer state. Subclasses supply MoveNext, and every
/// accessor except the session pair is virtual.
/// </summary>
internal abstract class ChunkReader
{
    protected internal Level Source;
    protected internal Stage Session;
    internal byte[] Payload;
    internal int Position;
    public abstract bool MoveNext();

    /// <summary>
    /// Starts at -1 until SetState or other code assigns it.
    /// </summary>
    internal int State = -1;
    public ChunkReader(Level source)
    {
        Source = source;
    }
    public virtual byte[] GetPayload()
    {
        return Payload;
    }
    public virtual void SetPayload(byte[] payload)
    {
        Payload = payload;
    }
    public virtual int GetState()
    {
        return State;
    }
    public virtual void SetState(int state)
    {
        State = state;
    }
    public Stage GetSession()
    {
        return Session;
    }
    public void SetSession(Stage session)
    {
        Session = session;
    }

    public virtual int GetPosition()
    {
        return Position;
    }

    public virtual void SetPosition(int position)
    {
        Position = position;
    }
}
