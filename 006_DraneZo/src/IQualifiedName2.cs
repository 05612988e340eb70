/*
 * COM-visible name made of a prefix part and a suffix part.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Level1)]
internal interface IQualifiedName2
{
    string GetPrefix();
    string GetSuffix();
}
