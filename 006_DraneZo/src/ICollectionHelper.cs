/// <summary>
/// Builds generic list or dictionary objects from type arguments and returns them as object.
/// Normalize, Contains and IsEmpty each work on an Int32, and Trim takes an int.
/// </summary>
internal interface ICollectionHelper : IPropertyAccessor, zhn
{
    global::System.Object CreateList<T_c>();

    global::System.Object CreateDictionary<K_c, V_c>();

    global::System.Int32 Normalize(global::System.Int32 p0);

    global::System.Boolean Contains(global::System.Int32 p0);

    global::System.Boolean IsEmpty(global::System.Int32 p0);

    void Trim(int p0);

    global::System.Object Collection();
}
