/*
 * COM-visible host contract that returns the runtime, compiler, loader and registry. It manages
 * eau scopes, found by okf, enumerated, current or removed, runs glb items with or without a
 * scope, and enumerates modules and resolvers.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.Level1)]
internal interface IScriptHost
{
    kur GetRuntime();
    cre GetCompiler();
    dzn GetLoader();
    ngq GetRegistry();
    eau GetScope(okf p0);
    System.Collections.Generic.IEnumerable<eau> GetScopes();
    eau GetCurrentScope();
    void Remove(eau p0);
    void Run(eau p0, glb p1);
    void Run(glb p0);
    System.Collections.Generic.IEnumerable<twj> GetModules();
    System.Collections.Generic.IEnumerable<ValueResolverBase> GetResolvers();
}
