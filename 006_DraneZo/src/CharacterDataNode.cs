/*
 * Keeps the text of a character-data DOM node and offers the DOM-style data, length and substring,
 * append, insert, delete and replace operations. The Data setter and the append, insert and delete
 * methods all go through ReplaceData. ReplaceData dispatches a mutation event through the owner's
 * DocumentSession2 context while the old text is still in place, then rewrites it. For node type 3
 * with a parent, it also notifies the subscription hub about the parent. Null data reads as an
 * empty string with length 0.
 */
using System.Text;

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("CharacterData")]
[Scope(ElementKind.Interface)]
internal abstract class CharacterDataNode : Node4 {
    private string data;

    protected internal CharacterDataNode(string a, DomDocument b) : base(b) {
        data = a;
    }

    [Tag("data")]
    [TypeArgument(typeof(string), "")]
    public virtual string Data {
        get {
            return data != null ? data : string.Empty;
        }
        set {
            // Replaces the whole current range from 0 to Length, so the full old text becomes the
            // event's previous value.
            ReplaceData(0, Length, value);
        }
    }

    [Tag("length")]
    public int Length {
        get {
            return data != null ? data.Length : 0;
        }
    }

    [Tag("substringData")]
    public virtual string SubstringData(int a, int b) {
        // Returns empty on empty data whatever the arguments, which also avoids calling Substring
        // on null; otherwise Substring throws on out-of-range arguments instead of clamping.
        if (Length == 0) {
            return string.Empty;
        }
        return data.Substring(a, b);
    }

    [Tag("appendData")]
    public virtual void AppendData(string a) {
        ReplaceData(Length, 0, a);
    }

    [Tag("insertData")]
    public virtual void InsertData(int a, string b) {
        ReplaceData(a, 0, b);
    }

    [Tag("deleteData")]
    public virtual void DeleteData(int a, int b) {
        ReplaceData(a, b, string.Empty);
    }

    [Tag("replaceData")]
    public virtual void ReplaceData(int a, int b, string c) {
        int length = Length;
        // An offset equal to the length is allowed and means append; only a larger offset throws.
        if (a > length) {
            ThrowHelper.ThrowError1();
        }

        if (a + b > length) {
            // Clamps the count to the end of the text: length 5, offset 3, count 10 gives count 2.
            b = length - a;
        }

        string text = data;
        ((DocumentSession2)owner.Context).DispatchEvent(StringDecoder2.GetString(1580462568), this, null, null, text, MutationRecord.EmptyNodes, MutationRecord.EmptyNodes, null, null);
        // Works even when data is null, because a StringBuilder built from null starts empty.
        data = new System.Text.StringBuilder(data).Remove(a, b).Insert(a, c)
            .ToString();
        if (NodeType == 3 && ParentNode != null) {
            DocumentSession2.GetSubscriptionHub().NotifyChanged(ParentNode);
        }
    }

    public override string ToString() {
        return Data;
    }
}
