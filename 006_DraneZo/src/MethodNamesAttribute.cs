using System;

[AttributeUsage(AttributeTargets.Method)]
internal sealed class MethodNamesAttribute : Attribute
{
    private string[] names;
    /// <summary>
    /// Keeps the given array as is; an empty list is allowed.
    /// </summary>
    public MethodNamesAttribute(params string[] names)
    { SetNames(names); }
    internal string[] GetNames() { return names; }
    private void SetNames(string[] names)
    { this.names = names; }
}
