/*
 * Fluent builder: each With call names a type with a parameterless constructor and returns the
 * builder for chaining.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal interface IElementBuilder {
    IElementBuilder WithFirst<T>() where T : aahi, new();
    IElementBuilder WithSecond<T>() where T : nx, new();
    IElementBuilder WithThird<T>() where T : vrp, new();
}
