/// <summary>
/// Collection source that reports whether it is open and how many items it has. Create&lt;T&gt;
/// returns object, so callers must cast the result.
/// </summary>
internal interface IGenericSource : ICollectionBase, IPropertyAccessor
    {
        object Create<T>();

        bool GetIsOpen();

        int GetCount();
    }
