/// <summary>
/// Declares operations over IRangeList handles: loading from property sets or numbered slots,
/// negation, bitwise not, addition, typeof, truthiness and text conversion, member access and
/// calls. For lists it covers length, size, capacity, count, item get and set, slicing, appending,
/// insertion and splicing. Each operation takes and returns IRangeList handles, so one call's
/// result can feed the next.
/// </summary>
internal interface IEmitter
{
    IRangeList Load(IPropertySet property);

    IRangeList Negate(IRangeList value);

    IRangeList BitwiseNot(IRangeList value);

    IRangeList Duplicate();

    IRangeList Call(ITextRange2 range, IPropertySet target, IPropertySet arguments, ICallContext context);

    bool IsTruthy(IRangeList value);

    void Assign(IRangeList source, IRangeList target);

    IRangeList Add(IRangeList left, IRangeList right);

    IRangeList Typeof(IRangeList value);

    int ToInt32(IRangeList value);

    IRangeList GetMember(IPropertySet name, IRangeList target);

    IRangeList Load(int slot, IPropertySet property);

    /// <summary>
    /// The third Load overload takes a slot, a property set and a name together; the others take a
    /// subset of these.
    /// </summary>
    IRangeList Load(int slot, IPropertySet property, string name);

    IRangeList Load(int slot, string name);

    int GetLength(IRangeList list);

    void SetLength(IRangeList list, int length);

    string ToText(IRangeList value);

    void SetName(IRangeList value, string name);

    IPropertySet GetTag(IRangeList value);

    void SetField(IRangeList target, IPropertySet key, IPropertySet value);

    int GetSize(IRangeList list);

    int GetCapacity(IRangeList list);

    IRangeList GetItem(IRangeList list, int index);

    void SetItem(IRangeList list, int index, IRangeList value);

    IRangeList Slice(IRangeList list, int start);

    int GetCount(IRangeList list);

    IRangeList Clone(IRangeList value);

    void Append(IRangeList target, IRangeList value);

    int GetIndex(IRangeList list);

    void Insert(IRangeList list, int index);

    void Splice(IRangeList list, int start, int count, IRangeList items);
}
