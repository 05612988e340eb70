/// <summary>
/// Receives I/O errors and bad indices, each reported together with a sender object.
/// </summary>
internal interface IErrorSink2 : xzj { void OnIOError(object sender, System.IO.IOException exception); void OnIndexError(object sender, int index); }
