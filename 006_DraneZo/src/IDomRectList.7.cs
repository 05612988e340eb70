/*
 * Script-visible DOMRectList with an unsigned length and item lookup by uint index.
 */
using System.Resources;
using System.Drawing.Imaging;
using DraneZo;

[AccessHint]
[ScriptName("DOMRectList")]
internal interface IDomRectList
{
    [ScriptName("length")]
    uint Length { get; }

    [ScriptName("item")]
    IDomRect Item(uint index);
}
