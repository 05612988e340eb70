/*
 * Represents a DOM processing-instruction node. The target is fixed at construction, and NodeType
 * is 7 as in the DOM standard. NodeName returns the target, or an empty string when it is null.
 * NodeValue and TextContent both read the character data, and setting either replaces the whole of
 * it, with null written as empty.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("ProcessingInstruction")]
[Scope(ElementKind.Window)]
internal sealed class ProcessingInstructionNode : CharacterDataNode {
    private string target;
    internal ProcessingInstructionNode(string target, string data, DomDocument document) : base(data, document) {
        Target = target;
    }
    [Tag("target")]
    public string Target {
        get {
            return this.target;
        }
        private set {
            target = value;
        }
    }
    public override string NodeName {
        get {
            if (Target == null) {
                return string.Empty;
            }
            return this.Target;
        }
    }
    public override ushort NodeType {
        get {
            return 7;
        }
    }
    public override string NodeValue {
        get {
            return this.Data;
        }
        set {
            // Replacing from offset 0 for the current length overwrites all existing data, not
            // only part of it.
            this.ReplaceData(0, this.Length, value ?? string.Empty);
        }
    }
    public override string TextContent {
        get {
            return this.Data;
        }
        set {
            this.ReplaceData(0, this.Length, value ?? string.Empty);
        }
    }
}
