/// <summary>
/// Stream source with Open and Close calls, plus its stream and length.
/// </summary>
internal interface IStreamSource3 { System.IO.Stream GetStream(); int GetLength(); void Open(); void Close(); }
