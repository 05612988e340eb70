/*
 * Holds one ranked text span: a weight, an order, offsets into an owner collection and a label
 * fetched on demand. Some accessors use differently named fields: Rank uses length, Depth uses
 * flags and Priority uses kind. Copies made from any IRankedItem keep its label and numbers but
 * not its owner.
 */
using System;

internal sealed class TextSpan2 : IRankedItem {
    protected internal int weight;
    protected internal int length;
    protected internal int order;

    /// <summary>
    /// Serializers that honor NonSerialized leave this field out.
    /// </summary>
    [NonSerialized]
    protected internal IIntegerCollection owner;

    protected internal string label;
    protected internal int startOffset;
    protected internal int endOffset;
    /// <summary>
    /// Because flags and kind start at -1, GetDepth and GetPriority return -1 until set.
    /// </summary>
    protected internal int flags = -1;
    protected internal int kind = -1;

    public TextSpan2(int weight) { this.weight = weight; }

    public TextSpan2(IIntegerCollection owner, int weight, int order, int startOffset, int endOffset) {
        this.owner = owner;
        this.weight = weight;
        this.order = order;
        this.startOffset = startOffset;
        this.endOffset = endOffset;
    }

    public TextSpan2(int weight, string label) { this.weight = weight; order = 0; this.label = label; }

    /// <summary>
    /// Values come through the interface getters, so source.GetLabel may fetch and cache the
    /// source's label. Offsets are copied only from another TextSpan2, and the owner is never
    /// copied.
    /// </summary>
    public TextSpan2(IRankedItem source) {
        label = source.GetLabel();
        weight = source.GetWeight();
        length = source.GetRank();
        kind = source.GetPriority();
        flags = source.GetDepth();
        order = source.GetOrder();
        TextSpan2 span = source as TextSpan2;
        if (span != null) {
            startOffset = span.startOffset;
            endOffset = span.endOffset;
        }
    }

    public int GetWeight() { return weight; }
    public void SetWeight(int value) { weight = value; }

    public int GetRank() { return length; }
    public void SetRank(int value) { length = value; }

    public int GetDepth() { return flags; }
    public void SetDepth(int value) { flags = value; }

    public int GetOrder() { return order; }
    public void SetOrder(int value) { order = value; }

    public int GetStartOffset() { return startOffset; }
    public void SetStartOffset(int value) { startOffset = value; }

    public int GetEndOffset() { return endOffset; }
    public void SetEndOffset(int value) { endOffset = value; }

    public int GetPriority() { return kind; }
    public void SetPriority(int value) { kind = value; }

    public IIntegerCollection GetOwner() { return owner; }
    public void SetOwner(IIntegerCollection value) { owner = value; }

    public string GetLabel() {
        // The label is fetched from owner.GetRange once and cached, so later offset changes don't
        // refresh it. With no label and no owner, the result is null.
        if ((this.label == null) && (this.owner != null)) { this.label = this.owner.GetRange(this.startOffset, this.endOffset); }
        return this.label;
    }
    public void SetLabel(string value) { label = value; }

    public override string ToString() {
        string text = string.Empty;
        // Order text is added only when order is greater than 0.
        if (order > 0) { text = StringDecoder2.GetString(1580709136) + order; }
        string text2 = GetLabel();
        // Three replacements are applied to the label, and a null label is replaced by fixed text.
        if (text2 != null) {
            text2 = text2.Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580706488));
            text2 = text2.Replace(StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580709194));
            text2 = text2.Replace(StringDecoder2.GetString(1580709212), StringDecoder2.GetString(1580709204));
        } else { text2 = StringDecoder2.GetString(1580709152); }
        // Fields appear in this order: priority (kind), start and end offsets, label, weight,
        // order text, rank (length) and depth (flags).
        return string.Concat(
            StringDecoder2.GetString(1580709168),
            GetPriority(),
            StringDecoder2.GetString(1580709144),
            startOffset,
            StringDecoder2.GetString(1580706436),
            endOffset,
            StringDecoder2.GetString(1580709108),
            text2,
            StringDecoder2.GetString(1580709314),
            weight,
            StringDecoder2.GetString(1580706472),
            text,
            StringDecoder2.GetString(1580709144),
            length,
            StringDecoder2.GetString(1580706436),
            GetDepth(),
            StringDecoder2.GetString(1580709332)
        );
    }
}
