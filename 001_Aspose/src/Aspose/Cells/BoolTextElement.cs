/*
 * A record of kind RecordType.BoolText whose payload is encoded text: one constructor takes raw
 * bytes, the other encodes a string with TextCodec2, and GetTextValue decodes the payload with the
 * same codec.
 */
namespace Aspose.Cells
{
    internal sealed class BoolTextElement : EncodedBlock
    {
        public BoolTextElement(bool flag, bool encoded, byte[] data)
            : base(RecordType.BoolText, flag, encoded, data)
        {
        }

        public BoolTextElement(bool flag, string text)
            : base(RecordType.BoolText, flag, false, TextCodec2.Encode(text))
        {
        }


        public string GetTextValue()
        {
            return TextCodec2.Decode(GetPayload());
        }

        public byte[] GetBinaryValue()
        {
            return GetPayloadCopy();
        }
    }
}
