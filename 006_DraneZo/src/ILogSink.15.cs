/// <summary>
/// Log target with separate calls for ordinary and error messages.
/// </summary>
internal interface ILogSink {
  void Write(string message);
  void WriteError(string message);
}
