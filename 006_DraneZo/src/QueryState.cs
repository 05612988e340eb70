/*
 * Groups text segments, an edit state, a count and child spans in public fields.
 */
using DraneZo.Plugins;
using DraneZo;

internal sealed class QueryState
{
public TextSegment3[] Items;
public TextEditState EditState;
public int Count;
public ContentSpan[] Children;
}
