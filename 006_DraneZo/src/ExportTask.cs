/*
 * Handler registered under a fixed name. On BeginElement it marks the depth tracker pending and
 * active, then writes progress and operator status lines. On EndElement, if work is pending, it
 * adds a ListHandler built from a TextLayoutEngine's default render. It then marks the tracker
 * complete, resets it and deactivates it. Reported progress is 70% of the tracker's value.
 */
using System.Collections.Generic;

internal sealed class ExportTask : ResourceScope4
{
	internal override string BeginElement(string name, string value)
	{
		GetDepthTracker().SetPending(true);
		GetDepthTracker().SetActive(true);
		GetWriter().WriteStatus(string.Format("Applying...({0}%)", 0.7 * GetDepthTracker().GetProgress()), string.Empty);
		GetWriter().WriteStatus("Appending ImportFormFields operator", string.Empty);
		return value;
	}

	internal override string EndElement(string name)
	{
		if (GetDepthTracker().HasPending())
		{
			GetDepthTracker().SetPending(true);
			GetDepthTracker().AddHandler(new ListHandler(new TextLayoutEngine(GetDepthTracker()).RenderDefault()));
		}
		GetDepthTracker().SetComplete(true);
		GetDepthTracker().Reset();
		GetDepthTracker().SetActive(false);
		GetWriter().WriteStatus(string.Format("Applying...({0}%)", 0.7 * GetDepthTracker().GetProgress()), string.Empty);
		return name;
	}

	internal override void Register(Dictionary<string, ResourceScope4> handlers)
	{
		// Dictionary.Add throws ArgumentException if this name is already registered.
		handlers.Add("DraneZo.Security.SecurityHandler", this);
	}
}
