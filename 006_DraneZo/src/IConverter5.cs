/// <summary>
/// Converts one sxo value into an IEventSink.
/// </summary>
internal interface IConverter5 {
    IEventSink Convert(sxo source);
}
