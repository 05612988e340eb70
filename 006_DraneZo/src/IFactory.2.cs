/*
 * Factory whose three generic methods return IFactory, so calls can be chained; each type argument
 * needs a public parameterless constructor and must derive from or implement the type in its
 * constraint.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level1)]
internal interface IFactory
{
    IFactory Create<T>() where T : vtl, new();

    IFactory CreateOrDefault<T>() where T : ResolverBase, new();

    IFactory CreateNew<T>() where T : jqk, new();
}
