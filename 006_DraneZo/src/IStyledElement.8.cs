/*
 * Declares a COM-visible element exposing its CSS style declaration under the Binding name style.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Legacy]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
interface IStyledElement
{
    [Binding("style")]
    ICssStyleDeclaration Style { get; }
}
