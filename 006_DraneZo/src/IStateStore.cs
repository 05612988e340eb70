/*
 * Store that exposes a version and a state object. It supports commit, commit with a level,
 * rollback and reset. Targets register and unregister by name, with an optional scope, and the
 * unregister overloads mirror the register ones.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IStateStore
{
    long GetVersion();

    object GetState();

    void Commit();

    void Commit(int level);

    void Rollback();

    void Reset();

    void Register(object target, string name);

    void Register(object target, string name, string scope);

    void Unregister(object target, string name);

    void Unregister(object target, string name, string scope);
}
