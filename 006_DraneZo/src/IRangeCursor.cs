/// <summary>
/// Cloneable, disposable cursor that steps forward or back, seeks either end and reports whether it
/// is at the start or end. Each move returns a cursor, so calls can chain. An abstract provider
/// base and a single-method event sink are declared alongside.
/// </summary>
internal interface IRangeCursor : IHandlerRegistry, System.ICloneable, System.IDisposable {
    bool IsAtEnd();
    bool IsAtStart();
    IRangeCursor MoveNext();
    IRangeCursor MovePrevious();
    IRangeCursor SeekFirst();
    IRangeCursor SeekLast();
}
internal abstract class ProviderBase {
    public abstract System.Type GetProviderType();
    public abstract NodeList<Expression4> Resolve(EncoderBase.EncoderContext context);
}
internal interface IEventSink2 {
    void HandleEvent(ByteBufferState state);
}
