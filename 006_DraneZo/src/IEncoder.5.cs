/// <summary>
/// Takes a writer host and encodes input, optionally with a separator character.
/// </summary>
interface IEncoder {
    void SetWriter(IStyleSheetHost host);

    ITextMeasurer Encode(EncodingInput input);

    ITextMeasurer Encode(EncodingInput input, char separator);
}
