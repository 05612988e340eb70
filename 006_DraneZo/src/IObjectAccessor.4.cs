/// <summary>
/// Gives reflection-style access to objects and arrays through untyped object arguments: it reads
/// items, properties, names, hashes and wrappers, invokes with options and creates default values.
/// Its array members read length, count, size, rank and flags, get and set elements and slots,
/// append values, fill between two indexes and resize. Most parameters are plain object, so the
/// compiler does not enforce the array or wrapper shapes that the names suggest.
/// </summary>
internal interface IObjectAccessor
{
    object GetItem(ObjectWrapper type);


    object GetValue(object obj);


    object Unwrap(object obj);


    object CreateDefault();


    object Invoke(ITableView typeBuilder, ObjectWrapper name, ObjectWrapper attributes, InvokeOptions type);


    bool IsValid(object array);


    void Append(object array, object value);


    object GetProperty(object obj, object index);


    object Resolve(object array);


    int GetLength(object array);


    #region Reflection

    object GetProperty(ObjectWrapper name, object obj);


    object GetItem(int number, ObjectWrapper type);


    object GetItem(int number, ObjectWrapper type, string source);


    object GetItem(int number, string source);


    int GetHash(object obj);


    void SetIndex(object array, int size);


    string GetName(object obj);


    void SetName(object array, string str);


    ObjectWrapper GetWrapper(object obj);


    void SetProperty(object obj, ObjectWrapper field, ObjectWrapper value);


    int GetFlags(object array);


    int GetCount(object array);


    object GetElement(object array, int index);


    void SetSlot(object array, int index, object value);


    object GetSlot(object obj, int index);


    int GetRank(object transaction);


    object Clone(object transaction);


    void Assign(object transaction, object value);


    int GetSize(object array);


    void SetSize(object array, int dimension);


    void Fill(object array, int index0, int index1, object obj);

    #endregion
}
