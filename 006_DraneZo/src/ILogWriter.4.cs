/*
 * Logging contract that extends a log sink with many Write overloads and numbered variants. Every
 * overload takes the source object first, and all but Write(object) end with an ISourceSpan.
 * Beyond that, they differ by message, detail and extra strings, a LogCategory, a LogSeverity, a
 * LogPayload or a boolean flag.
 */
using DraneZo;
using DraneZo.Facades;

internal interface ILogWriter : ILogSink
{
  void Write2(object source, string message, LogCategory category, ISourceSpan span);

  void Write(object source, string message, string detail, string extra, bool flag, ISourceSpan span);

  void Write(object source, string message, LogCategory category, string detail, ISourceSpan span);

  void Write3(object source, string message, string detail, bool flag, ISourceSpan span);

  /// <summary>
  /// Write, Write2 and Write3 through Write10 all share the signature of source, message, detail
  /// and span. Because of this, the caller must pick the exact method name, since the parameters
  /// alone cannot tell them apart.
  /// </summary>
  void Write4(object source, string message, string detail, ISourceSpan span);

  void Write(object source, string message, string detail, bool flag, ISourceSpan span);

  void Write2(object source, string message, string detail, ISourceSpan span);

  void Write8(object source, string message, string detail, ISourceSpan span);

  /// <summary>
  /// Takes only the source and a span, with no message text.
  /// </summary>
  void Write(object source, ISourceSpan span);

  void Write7(object source, string message, string detail, ISourceSpan span);

  void Write3(object source, string message, string detail, ISourceSpan span);

  void Write(object source, string message, LogCategory category, bool flag, ISourceSpan span);

  void Write(object source, string message, string detail, string extra, LogSeverity severity, ISourceSpan span);

  void Write6(object source, string message, string detail, ISourceSpan span);

  void Write4(object source, string message, ISourceSpan span);

  void Write(object source, string message, LogPayload payload, ISourceSpan span);

  void Write(object source, string message, string detail, string extra, ISourceSpan span);

  void Write(object source, string message, string detail, ISourceSpan span);

  void Write5(object source, string message, string detail, ISourceSpan span);

  void Write9(object source, string message, string detail, ISourceSpan span);

  void Write10(object source, string message, string detail, ISourceSpan span);

  void Write2(object source, string message, string detail, bool flag, ISourceSpan span);

  void Write2(object source, string message, ISourceSpan span);

  void Write3(object source, string message, ISourceSpan span);

  /// <summary>
  /// The single overload that has no source span.
  /// </summary>
  void Write(object source);

  void Write(object source, string message, LogCategory category, ISourceSpan span);

  void Write(object source, string message, ISourceSpan span);
}
