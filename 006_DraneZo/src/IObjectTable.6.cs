/// <summary>
/// Table of ElementRef values found by uint index, by key or by context, with a swap of two
/// positions.
/// </summary>
internal interface IObjectTable{uint IndexOf(ElementRef element);void Swap(uint index,uint other);ElementRef GetByIndex(uint index);ElementRef GetByKey(uint glyphId);ElementRef Lookup(GlyphContext context,uint index);}
