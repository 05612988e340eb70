/// <summary>
/// Tries to parse an rzl record from bytes, returning success as a bool, in plain, keyed or strict
/// form.
/// </summary>
internal interface IRecordParser {
    bool TryParse(byte[] data, out rzl record);
    bool TryParseWithKey(byte[] data, string key, out rzl record);
    bool TryParseStrict(byte[] data, out rzl record);
}
