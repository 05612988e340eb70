/// <summary>
/// Deserializer that reads from a string, a TextReader or an IResultSource2. Each source has a
/// generic form and a form taking an explicit System.Type. TextReader and IResultSource2 also have
/// an untyped form; a string does not.
/// </summary>
internal interface IDeserializer {
  T Deserialize<T>(global::System.String text);
  T Deserialize<T>(System.IO.TextReader reader);
  global::System.Object Deserialize(System.IO.TextReader reader);
  global::System.Object Deserialize(global::System.String text, global::System.Type type);
  global::System.Object Deserialize(System.IO.TextReader reader, global::System.Type type);
  T Deserialize<T>(global::IResultSource2 source);
  global::System.Object Deserialize(global::IResultSource2 source);
  global::System.Object Deserialize(global::IResultSource2 source, global::System.Type type);
}
