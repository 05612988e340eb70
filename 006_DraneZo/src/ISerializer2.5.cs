/// <summary>
/// Serializes objects to a TextWriter, to a string, or through a patch applier, optionally with an
/// explicit type.
/// </summary>
internal interface ISerializer2 { void Serialize(System.IO.TextWriter writer, object value); string SerializeToString(object value); void Serialize(System.IO.TextWriter writer, object value, System.Type type); void Serialize(IPatchApplier applier, object value); void Serialize(IPatchApplier applier, object value, System.Type type); }
