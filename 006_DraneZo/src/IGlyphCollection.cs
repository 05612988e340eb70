/*
 * Contexts looked up by index or float position, with offsets and a vertical flag.
 */
using System;
internal interface IGlyphCollection
{
bool IsVertical();
IDocumentContext GetContext(int index);
System.Tuple<int, IDocumentContext> FindContext(float position);
float GetOffset(int index);
float MapOffset(float offset);
}
