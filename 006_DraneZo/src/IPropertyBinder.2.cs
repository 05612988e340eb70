/*
 * Binds, unbinds, attaches, detaches and releases a target object against a version info. Its
 * variants add a name, an index, a value or a bool flag.
 */
using DraneZo.Operators;

internal interface IPropertyBinder : qhe
{
    void Bind(object target, IVersionInfo version);
    void BindNode(object target, IVersionInfo version);
    void BindNamed(object target, string name, IVersionInfo version);
    void BindNamedNode(object target, string name, IVersionInfo version);
    void Unbind(object target, IVersionInfo version);
    void Detach(object target, IVersionInfo version);
    void BindIndexed(object target, string name, int index, IVersionInfo version);
    void Attach(object target, IVersionInfo version);
    void Release(object target, string name, IVersionInfo version);
    void BindIndexedNamed(object target, string name, int index, IVersionInfo version);
    /// <summary>
    /// Takes every extra argument at once: a name, a value and an index.
    /// </summary>
    void BindWithValue(object target, string name, object value, int index, IVersionInfo version);
    void BindFlag(object target, string name, bool flag, IVersionInfo version);
}
