using System;

/// <summary>
/// An action block that calls the relevant logic for processing the 'ClipToBounds' property on an element
/// </summary>
[Serializable]
internal sealed class ClipBoundsWriter : ActionBlock
{
    /// <summary>
    /// Name of the action
    /// </summary>
    public override string GetLabel()
    {
        return StringTable.Get(516321798);
    }

    /// <summary>
    /// Writes the bounds of the element's clipping path to the given target. If no clip information could be
    /// found on the element then an error is raised
    /// </summary>
    public override bool WriteClipBounds(IIndexedTarget json)
    {
        // Only the presence of a ClipToBounds value is checked here. The method returns true on
        // both paths, so a missing clip is reported only through ErrorRaiser.
        if (!json.GetClipInfo().GetClipToBounds().HasValue)
        {
            ErrorRaiser.Raise(json, new ClippingPathNotFoundException());
        }
        else
        {
            System.Drawing.RectangleF path = json.GetClipInfo().GetClipGeometry().GetBounds();

            // Four numbers are written in the order left, top, right, bottom. A 30x40 rectangle at
            // (10,20) writes 10, 20, 40, 60.
            json.WriteNumber(path.Left);
            json.WriteNumber(path.Top);
            json.WriteNumber(path.Right);
            json.WriteNumber(path.Bottom);
        }

        return true;
    }
}
