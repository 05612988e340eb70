/// <summary>
/// Base for parsers that turn text into a BinaryObject, with helpers that encode text from an
/// offset to its end and validate names.
/// </summary>
abstract class TokenParser3
{
    public abstract BinaryObject ParseText(ObjectIdentifier id, string text);
    protected BinaryObject SliceToken(string text, int start)
    {
        return BinaryObject.FromBytes(ByteEncoder.aunf(text, start, text.Length - start));
    }
    protected bool IsValidName(string name)
    {
        return BinaryValue.IsValidText(name);
    }
}
