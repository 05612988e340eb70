/*
 * Proxy over indexed script values: int reads, defined and reference checks, removal, list and map
 * views, and the target object.
 */
#pragma warning disable

using System;

internal interface IGenericAccessor : IProxyBase, IScriptValues
{
    Object GetListOf<T_c>();
    object GetMapOf<K_c, V_c>();
    int GetInt(int Index);
    bool IsDefined(int Index);
    bool IsReference(int Index);
    void Remove(int Index);
    object GetTarget();
}
