/// <summary>
/// Exposes TextElement to scripts under a fixed attribute and element name. Data is a read-write
/// string and Length is read-only. Five methods registered through fazg (SubstringData, AppendData,
/// InsertData, DeleteData and ReplaceData) forward to cdgc through cdgg. Each method delegate reads
/// its arguments by position, in the order offset, count, then text where each applies, and only
/// SubstringData returns a value.
/// </summary>
internal sealed class TextAttributeMap : BindingBase<TextElement> {
    public override string AttributeName {
        get {
            return StringTable.xmn(-74621233);
        }
    }
    public override string ElementName {
        get {
            return StringTable.xmn(-74797221);
        }
    }
    protected override void DefineAttributes(BindingContext<TextElement>.PropertyBuilder builder) {
        builder.fazh(StringTable.xmn(-74899496), ValueKind.ReadWrite, new System.Func<TextElement, BindingValue>(GetData), new System.Action<TextElement, BindingValue>(SetData));
        // Length has no setter; its value is element.Length boxed as object before fazb wraps it.
        builder.fazh(StringTable.xmn(-74904665), ValueKind.ReadOnly, new System.Func<TextElement, BindingValue>(GetLength), null);
        // fazg is given a Func when the method returns a value and an Action when it returns
        // nothing.
        builder.fazg(StringTable.xmn(-74621197), new System.Func<TextElement, BindingValue[], BindingValue>(SubstringData));
        builder.fazg(StringTable.xmn(-74621209), new System.Action<TextElement, BindingValue[]>(AppendData));
        builder.fazg(StringTable.xmn(-74621420), new System.Action<TextElement, BindingValue[]>(InsertData));
        builder.fazg(StringTable.xmn(-74621435), new System.Action<TextElement, BindingValue[]>(DeleteData));
        builder.fazg(StringTable.xmn(-74621398), new System.Action<TextElement, BindingValue[]>(ReplaceData));
    }
    private BindingValue GetData(TextElement element) {
        return fazb(element.Data);
    }
    private void SetData(TextElement element, BindingValue value) {
        element.Data = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetLength(TextElement element) {
        return fazb((object)element.Length);
    }
    private BindingValue SubstringData(TextElement element, BindingValue[] arguments) {
        // Numeric arguments go through Convert.ChangeType to int, which rounds a double half to
        // even: 2.5 becomes 2 and 3.5 becomes 4. A missing argument throws
        // IndexOutOfRangeException.
        int offset = (int)System.Convert.ChangeType(arguments[0].abcg(), typeof(int));
        int count = (int)System.Convert.ChangeType(arguments[1].abcg(), typeof(int));
        string result = element.cdgc(offset, count);
        return fazb(result);
    }
    private void AppendData(TextElement element, BindingValue[] arguments) {
        // Text arguments are cast, not converted, so a non-string value throws
        // InvalidCastException, whereas offsets and counts accept any IConvertible.
        string data = (string)arguments[0].abcg();
        element.cdgd(data);
    }
    private void InsertData(TextElement element, BindingValue[] arguments) {
        int offset = (int)System.Convert.ChangeType(arguments[0].abcg(), typeof(int));
        string data = (string)arguments[1].abcg();
        element.cdge(offset, data);
    }
    private void DeleteData(TextElement element, BindingValue[] arguments) {
        int offset = (int)System.Convert.ChangeType(arguments[0].abcg(), typeof(int));
        int count = (int)System.Convert.ChangeType(arguments[1].abcg(), typeof(int));
        element.cdgf(offset, count);
    }
    private void ReplaceData(TextElement element, BindingValue[] arguments) {
        int offset = (int)System.Convert.ChangeType(arguments[0].abcg(), typeof(int));
        int count = (int)System.Convert.ChangeType(arguments[1].abcg(), typeof(int));
        string data = (string)arguments[2].abcg();
        element.cdgg(offset, count, data);
    }
}
