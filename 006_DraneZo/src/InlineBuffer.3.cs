/*
 * Defines a fixed inline array of exactly three T values. InlineArray(3) makes the runtime repeat
 * the single field three times in a row inside the struct, with no separate heap array, so valid
 * indices run from 0 to 2.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(3)]
internal struct InlineBuffer<T>
{
#pragma warning disable
    private T element;
#pragma warning restore
}
