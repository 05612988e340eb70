/// <summary>
/// Defines five fixed tokens, each wrapping a decoded name, with equality and hashing based on that
/// name string.
/// </summary>
internal sealed class NameToken {
    private string name;
    private NameToken(string name) => this.name = name;
    public static NameToken First = new NameToken(StringDecoder2.GetString(1580699529));
    public static NameToken Second = new NameToken(StringDecoder2.GetString(1580674951));
    public static NameToken Third = new NameToken(StringDecoder2.GetString(1580674644));
    public static NameToken Fourth = new NameToken(StringDecoder2.GetString(1579548473));
    public static NameToken Fifth = new NameToken(StringDecoder2.GetString(1580725868));
    public override bool Equals(object obj) {
        // The cast expects obj to be a NameToken; any other type makes it throw.
        return this.name == ((NameToken) obj).name;
    }
    public override int GetHashCode() {
        if (this.name == null){
            return 0;
        }

        return this.name.GetHashCode();
    }
    public override string ToString() {
        return this.name;
    }
}
