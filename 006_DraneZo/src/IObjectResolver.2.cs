/*
 * Try-pattern resolver keyed by a workspace and a Type. It receives a factory delegate that takes
 * the same two inputs and reports success, returning the object through out.
 */
using System;

internal interface IObjectResolver {
    bool TryResolve(IWorkspaceHolder workspace, System.Type type, System.Func<IWorkspaceHolder, System.Type, object> factory, out object result);
}
