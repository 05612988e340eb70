/// <summary>
/// Generic StyleNode holding one readonly value of type T plus an edit permission and a name.
/// Create passes an empty name, CreateNamed passes a given one, and GetTypeName returns T's simple
/// type name.
/// </summary>
internal sealed class ValueNode<T> : StyleNode
{
    internal readonly T Value2;
    private ValueNode(T value, EditPermission permission, string name) : base(permission, name)
    {
        this.Value2 = value;
    }

    internal static ValueNode<T> Create(T value, EditPermission permission)
    {
        return new ValueNode<T>(value, permission, string.Empty);
    }

    internal static ValueNode<T> CreateNamed(T value, EditPermission permission, string name)
    {
        return new ValueNode<T>(value, permission, name);
    }

    internal string GetTypeName()
    {
        return typeof(T).Name;
    }
}
