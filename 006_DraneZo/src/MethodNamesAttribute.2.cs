/*
 * Method attribute that carries names given as params arguments. GetNames returns the stored array
 * itself.
 */
using System;

[System.AttributeUsage(System.AttributeTargets.Method)]
internal sealed class MethodNamesAttribute : System.Attribute
{
    private string[] names;
    public MethodNamesAttribute(params string[] names) { SetNames(names); }

    internal string[] GetNames() { MethodNamesAttribute self = this; string[] result = self.names; return result; }
    private void SetNames(string[] value) { names = value; }
}
