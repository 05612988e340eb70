/*
 * Title and description strings.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Config(ElementFlags.Visible)]
internal interface ITitledItem
{
    string GetTitle();

    string GetDescription();
}
