/// <summary>
/// Reads its state from a BinaryReader and writes it to a BinaryWriter.
/// </summary>
internal interface IBinarySerializable { void ReadFrom(System.IO.BinaryReader reader); void WriteTo(System.IO.BinaryWriter writer); }
