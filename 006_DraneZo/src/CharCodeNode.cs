/// <summary>
/// Pairs an integer code with a character; WriteTo hands the node to the writer and Clone copies
/// both values into a new node.
/// </summary>
internal class CharCodeNode : ResourceBase2 {
    internal readonly int code;
    internal char character;

    internal CharCodeNode(int a, char b) : base(NodeKind13.CharCode) {
        code = a;
        character = b;
    }

    internal override void WriteTo(OutputWriter a) {
        a.WriteCharCode(this);
    }

    internal override ResourceBase2 Clone() {
        ResourceBase2 a = new CharCodeNode(code, character);
        return a;
    }
}
