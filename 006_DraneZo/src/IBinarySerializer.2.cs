using System;

/// <summary>
/// Serialize is handed the Type to write rather than taking it from an object argument.
/// </summary>
internal interface IBinarySerializer
{
    void Serialize(IWorkspaceHolder holder, Type type, ObjectFactory2 factory);

    void Deserialize(IVisitor visitor, TypeResolvedHandler handler);
}
