/// <summary>
/// CanSerialize tests a Type, Deserialize returns an object for a given Type from an arm, and
/// Serialize takes an IVisitable, an object and its Type.
/// </summary>
internal interface ITypeSerializer
{
    bool CanSerialize(System.Type p0);

    object Deserialize(arm p0, System.Type p1);

    void Serialize(IVisitable p0, object p1, System.Type p2);
}
