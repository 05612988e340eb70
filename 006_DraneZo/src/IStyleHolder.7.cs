/*
 * Script-readable factory that creates path builders, either fresh or from a source.
 */
using System.Runtime.CompilerServices;

[ScriptAccess(ScriptAccessKind.Read)]
interface IStyleHolder {
    IPathBuilder4 CreatePathBuilder();
    IPathBuilder4 CreatePathBuilder(IPathBuilder4 source);
}
