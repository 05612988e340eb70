/// <summary>
/// Script-visible rectangle list with an unsigned length and item lookup by index.
/// </summary>
[Scriptable]
[SvgElement("DOMRectList")]
internal interface IRectList
{
[SvgElement("length")]
uint Length {
get;
}

[SvgElement("item")]
odk GetRect(uint index);

}
