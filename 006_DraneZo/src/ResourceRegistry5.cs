/*
 * Holds an attribute dictionary, a replacer, a TreeContext buffer and a ready flag for other code
 * to share. The getters return the stored objects themselves, so changes made through
 * GetAttributes or GetBuffer act on this registry directly. The ready flag starts false and
 * changes only through SetIsReady.
 */
using System.Collections.Generic;

internal sealed class ResourceRegistry5 {
    private System.Collections.Generic.Dictionary<string, string> attributes = new System.Collections.Generic.Dictionary<string, string>();
    protected IReplacer Source;
    protected TreeContext Buffer = new TreeContext();
    private bool isReady;

    public System.Collections.Generic.Dictionary<string, string> GetAttributes() {
        var self = this;
        System.Collections.Generic.Dictionary<string, string> result = self.attributes;
        return result;
    }

    public IReplacer GetSource() {
        var self = this;
        IReplacer result = self.Source;
        return result;
    }

    public void SetSource(IReplacer value) {
        Source = value;
    }

    public TreeContext GetBuffer() {
        var self = this;
        TreeContext result = self.Buffer;
        return result;
    }

    internal void SetIsReady(bool value) {
        isReady = value;
    }

    internal bool GetIsReady() {
        var self = this;
        bool result = self.isReady;
        return result;
    }
}
