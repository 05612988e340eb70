/*
 * Chained registration for the COM host: each generic call takes a type that has a public
 * parameterless constructor and returns the factory, so calls can follow one another.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Flags2(DispatchKind.Host)]
internal interface IGenericFactory {
    IGenericFactory Create2<T>() where T : tgp, new();
    IGenericFactory AddFilter<T>() where T : RequestFilter, new();
    IGenericFactory Create<T>() where T : znm, new();
}
