/// <summary>
/// Keeps a current LinkedDictionary, a RecordCloner collection and a pending stack, and moves items
/// among them. CollectItems copies every stored element into a new dictionary passed to
/// _addWDictionary, ApplyItems stores a clone of the current dictionary, and MergePending appends
/// all pending items, creating the collection first if it is null. Clear drops the dictionary and
/// empties the stack but keeps the collection, while Reset replaces the collection.
/// </summary>
internal sealed class Page2 : CommonSharedDictionaryObject<LinkedDictionary, RecordCloner, TextItem>
{
    public Page2() : base()
    {
        _array = new RecordCloner();
    }


    public override void Clear()
    {
        _dictionary = null;
        if (_stack != null) _stack.Clear();
    }

    public override void Reset()
    {
        _array = new RecordCloner();
    }

    public override bool IsEmpty()
    {
        if (_dictionary == null || _dictionary.getContents().Count == 0) return true;
        return false;
    }
    public override void CollectItems()
    {
        LinkedDictionary dictionary2Array = new LinkedDictionary();
        foreach (BaseEntity element in _array.get())
        {
            dictionary2Array.getContents().Add(element);
        }
        _addWDictionary(dictionary2Array);
    }
    public override void ApplyItems()
    {
        if (_dictionary == null) return;
        _array.get().Add((LinkedDictionary)_dictionary.Clone());
    }

    public override void MergePending()
    {
        if (_stack == null || _stack.Count == 0) return;

        if (_array == null)
        {
            Reset();
        }

        foreach (var tmpStr in _stack)
        {
            _array.getItems().Add(tmpStr);
        }
    }

    public override object Clone()
    {
        Page2 _o = new Page2();
        copyProperty(_o);

        if (_dictionary != null)
        {
            _o._dictionary = (LinkedDictionary)_dictionary.Clone();
        }

        if (this._array != null)
        {
            // The copy's collection comes from GetResult, replacing the empty one its constructor
            // made.
            _o._array = (RecordCloner)_array.GetResult();
        }

        return _o;
    }

}
