/// <summary>
/// Object-keyed get and set, plus get and set for a kvm options value.
/// </summary>
internal interface IAttributeStore
{
    object Get(object p0);

    void Set(object p0, object p1);

    kvm GetOptions();

    void SetOptions(kvm p0);
}
