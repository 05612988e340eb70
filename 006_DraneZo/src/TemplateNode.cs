/*
 * Represents a node of kind NodeKind5.TemplateElement that carries a TemplateKey and an enabled
 * flag, both fixed by the constructor through private setters and read through inlined getters.
 * Accept hands the node to the visitor's Visit overload for this type, and Transform yields null.
 * TemplateKey identifies a template by name and tag with value equality, so equal keys work
 * interchangeably in dictionaries and comparisons.
 */
using System;
using System.Runtime.CompilerServices;

[RegisterAttribute]
internal sealed class TemplateNode : ElementBase {
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    internal TemplateNode.TemplateKey GetKey() {
        return this.key;
    }
    private void SetKey(TemplateNode.TemplateKey value) {
        this.key = value;
    }
    [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
    internal bool IsEnabled() {
        return this.enabled;
    }
    private void SetEnabled(bool value) {
        this.enabled = value;
    }
    
    private TemplateNode.TemplateKey key;
    private bool enabled;
    public TemplateNode(TemplateNode.TemplateKey key, bool enabled) :
        base(NodeKind5.TemplateElement) {
        this.SetKey(key);
        this.SetEnabled(enabled);
    }
    /// <summary>
    /// Returns null and leaves the enumerator untouched.
    /// </summary>
    internal override ElementBase Transform(ref ExpressionContext.NodeEnumerator enumerator) {
        return null;
    }
    protected internal override object Accept(NodeVisitor visitor) {
        return visitor.Visit(this);
    }
    internal sealed class TemplateKey : System.IEquatable<TemplateNode.TemplateKey> {
        public TemplateKey(string name, string tag) {
            this.SetName(name);
            this.SetTag(tag);
        }
        public string GetName() {
            return this.name;
        }
        private void SetName(string value) {
            this.name = value;
        }
        public string GetTag() {
            return this.tag;
        }
        private void SetTag(string value) {
            this.tag = value;
        }
        
        private string name;
        private string tag;
        /// <summary>
        /// Compares name and tag ordinally and case-sensitively. A null name equals only another
        /// null name, and the same holds for the tag.
        /// </summary>
        public bool Equals(TemplateNode.TemplateKey other) {
            if ((object)other == null) {
                return false;
            }
            return string.Equals(this.GetName(), other.GetName()) &&
                string.Equals(this.GetTag(), other.GetTag());
        }
        public override bool Equals(object obj) {
            return this.Equals(obj as TemplateNode.TemplateKey);
        }
        /// <summary>
        /// Combines the two hashes as name hash times 397 XOR tag hash, with null counted as 0, so
        /// equal keys hash alike. Example: a null name and a null tag give 0, and a null name alone
        /// gives the tag's hash.
        /// </summary>
        public override int GetHashCode() {
            return ((this.GetName() != null ? this.GetName()
                .GetHashCode() : 0) * 397) ^
                (this.GetTag() != null ? this.GetTag().GetHashCode() : 0);
        }
        /// <summary>
        /// Two null operands compare equal, so null == null is true here and null != null
        /// is false.
        /// </summary>
        public static bool operator ==(TemplateNode.TemplateKey left,
            TemplateNode.TemplateKey right) {
            return (object)left == null ? (object)right == null : left.Equals(right);
        }
        public static bool operator !=(TemplateNode.TemplateKey left,
            TemplateNode.TemplateKey right) {
            return !(left == right);
        }
    }
}
