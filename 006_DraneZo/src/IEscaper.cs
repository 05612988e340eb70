/// <summary>
/// Returns an escaped form of the given text.
/// </summary>
interface IEscaper {
  string Escape(string text);
}
