/*
 * Exposes a field's title, definition, namespace, index and enabled flag, and is visible to COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.Script)]
internal interface IFieldInfo
{
    string GetTitle();

    qvi GetDefinition();

    string GetNamespace();

    ushort GetIndex();

    bool IsEnabled();
}
