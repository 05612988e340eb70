using System.Collections.Generic;

/// <summary>
/// Handles one tag that shrinks text. Opening queues a break, marks the state scaled and emits a
/// style at 0.7 × font size, so 20 becomes 14. Closing adds any pending segment, restores the font
/// and emits its size.
/// </summary>
internal sealed class ScaleTagHandler : RouteHandlerBase
{
	internal override string OpenTag(string tag, string text)
	{
		GetState().SetLineBreakPending(true);
		GetState().SetScaled(true);
		GetOutput().AppendStyle(string.Format(StringTable.GetString(244378913), 0.7 * GetState().GetFontSize()), string.Empty);
		GetOutput().AppendStyle(StringTable.GetString(244360098), string.Empty);
		return text;
	}

	internal override string CloseTag(string tag)
	{
		if (GetState().HasPendingSegment())
		{
			GetState().SetLineBreakPending(true);
			// The pending segment is added while the scaled state still holds, before the font is
			// restored.
			GetState().AddSegment(new LineSegment(new SegmentBuilder(GetState()).Build()));
		}
		GetState().SetFlushed(true);
		GetState().RestoreFont();
		GetState().SetScaled(false);
		GetOutput().AppendStyle(string.Format(StringTable.GetString(244378913), GetState().GetFontSize()), string.Empty);
		return tag;
	}

	internal override void RegisterTags(Dictionary<string, RouteHandlerBase> handlers)
	{
		handlers.Add(StringTable.GetString(243958093), this);
	}
}
