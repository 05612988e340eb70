/// <summary>
/// Turns a BinaryValue into bytes, an object, a ConvertedValue or a string; the last two also take
/// a string and a double.
/// </summary>
internal interface IBinaryConverter
{
    byte[] ToBytes(BinaryValue p0);
    object ToObject(BinaryValue p0);

    ConvertedValue Convert(BinaryValue p0, string p1, double p2);

    string ConvertToString(BinaryValue p0, string p1, double p2);
}
