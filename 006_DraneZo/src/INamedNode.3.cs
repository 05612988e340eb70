/// <summary>
/// Named tree node exposing children, parent, owner and an integer start and end.
/// </summary>
internal interface INamedNode : lpb, swz, IObject, IDisposableHost {
    string GetName();
    System.Collections.Generic.List<IObject> GetChildren();
    IObject GetParentNode();
    zgp GetOwner();
    void SetOwner(zgp owner);
    int GetStart();
    int GetEnd();
}
