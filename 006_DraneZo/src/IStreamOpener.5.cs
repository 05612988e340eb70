/// <summary>
/// Opens a stream, and configures its buffer size and whether it is left open.
/// </summary>
internal interface IStreamOpener { System.IO.Stream OpenStream(); void Configure(int bufferSize, bool leaveOpen); }
