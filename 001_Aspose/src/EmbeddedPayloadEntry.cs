/// <summary>
/// A NamedCode entry that also keeps a source path and a byte payload as passed and returns the
/// same array; its description is a fixed table string.
/// </summary>
internal sealed class EmbeddedPayloadEntry : NamedCode {

    string sourcePath;

    byte[] payload;

    internal EmbeddedPayloadEntry(int type, string str, string path, byte[] data) : 
        base(type, str) {

        sourcePath = path;
        payload = data;
    }

    internal override string GetDescription() {
        return StringTable.xjd(-301379246);
    }

    internal string GetSourcePath() {
        return sourcePath;
    }

    internal byte[] GetPayload() {
        return payload;
    }

}
