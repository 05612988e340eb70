/// <summary>
/// Converts bytes to strings using an encoding given as a yec value or a name, plus string and
/// byte-array Encode forms.
/// </summary>
internal interface IEncoder2
{
    string Decode(byte[] buffer, yec encoding, string encodingString);
    string Encode2(byte[] data, string encoding);
    string Encode(byte[] data, string encoding);
    string Encode(string stringToPad, string encoding);
}
