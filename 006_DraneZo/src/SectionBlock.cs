/*
 * Renders a container that needs Width and Height in its resource map. It moves the writer to that
 * size, passing the full style map when TopMargin is present, then renders each child in order and
 * ends the figure. Before children render, adjacent TextLine5 children may be merged. Layout
 * forwards both ref arguments to each child in turn, so a change made by one child is seen by the
 * next.
 */
#nullable disable

internal sealed class SectionBlock : SceneNode
{
    internal override void Render(IGraphicsOps writer)
    {
        // Missing either dimension throws ArgumentException before anything is written.
        if (!(GetResource().ContainsKey(StyleKey.Width) && GetResource().ContainsKey(StyleKey.Height)))
            throw new System.ArgumentException("CompositePageLayout properties problem" + ToString());

        if (GetResource().ContainsKey(StyleKey.TopMargin))
            writer.MoveToWithStyle(
                (float) GetResource()[StyleKey.Width],
                (float) GetResource()[StyleKey.Height],
                GetResource());
        else
            writer.MoveTo(
                (float) GetResource()[StyleKey.Width],
                (float) GetResource()[StyleKey.Height]);

        MasterFirst();
        foreach (SceneNode layout in this)
            layout.Render(writer);

        writer.EndFigure();
    }

    internal override void Layout(
        ref ElementKey locator,
        ref ObjectMap syncLinks)
    {
        foreach (SceneNode layout in this)
            layout.Layout(ref locator, ref syncLinks);
    }

    internal System.Drawing.SizeF GetSize()
    {
        if (!GetResource().ContainsKey(StyleKey.Width)
            || !GetResource().ContainsKey(StyleKey.Height))
            throw new System.ArgumentException("CompositePageLayout does not have size constraints");

        return
            new System.Drawing.SizeF(
                (float) GetResource()[StyleKey.Width],
                (float) GetResource()[StyleKey.Height]);
    }

    private void MasterFirst()
    {
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        // Merging runs only when the current layout engine has default alignment and MergeLines
        // mode.
        if (settings.GetAlignment() != default
            || settings.GetMode() != AlignMode2.MergeLines)
            return;

        TextLine5 previous = null;
        foreach (SceneNode layout in this)
        {
            TextLine5 line = layout as TextLine5;
            // A non-line child resets previous to null, so lines separated by another node never
            // merge. When lines A, B and C come in order and B merges into A but C does not,
            // previous stays A and then becomes C.
            if (line == null
                || previous == null)
            {
                previous = line;
            }
            else if (!previous.TryMerge(line))
            {
                previous = line;
            }
        }
    }
}
