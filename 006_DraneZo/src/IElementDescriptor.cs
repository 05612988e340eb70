/// <summary>
/// A read-only view of an element's owner, visibility and schema, and of its name parts: qualified
/// name, prefix, namespace and local name.
/// </summary>
internal interface IElementDescriptor
{
    OwnerNode GetOwner();

    bool IsHidden();

    string GetQualifiedName();

    SchemaInfo GetSchema();

    string GetPrefix();

    string GetNamespace();

    string GetLocalName();
}
