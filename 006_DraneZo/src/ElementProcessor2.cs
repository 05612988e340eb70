/*
 * Draws SVG elements through a resource session, and grows page layouts so that a given height
 * fits. ProcessElements picks a callback that builds a BoundsMeasurer strand from a
 * ResourceScope3. It passes that callback to ProcessDocument, which creates the scope for the
 * session's surface and the owner document, runs the callback, gathers the strand's children under
 * one ShapeElement5, draws the strand, and then disposes the strand and the scope. The footer's
 * active flag is held through a ScopeGuard2 for that whole call. ProcessElementsWithContext draws
 * FilterNodes directly instead, taking them either from the canvas's primary transform or from a
 * writer applied to each element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed class ElementProcessor2
{
    /// <summary>
    /// Empty input returns at once. Without bounds, only a first element that is a Document7 is
    /// drawn and the rest are ignored; if it is not one, nothing is drawn. With bounds, every
    /// element is fed to the pipeline together with the bounds.
    /// </summary>
    public static void ProcessElements(IResourceSession s, RenderState7 supportResources, CancellationToken cancellationToken, TrimmedBounds bounds, SvgElement[] elements)
    {
        if (elements.Length == 0)
        {
            return;
        }
        if (bounds == null)
        {
            var firstElement = (object)elements.First() as Document7;
            if (firstElement != null)
            {
                var parameter = ((ResourceScope3 t) =>
                    {
                        var strand = new PipelineBuilder2(t)
                                .UseItem(firstElement)
                                .SetCancellation(cancellationToken)
                                .Execute();

                        // When the render state supplies a paint host, the host wraps the strand
                        // together with the state's clip bounds; otherwise a RequestBuilder2
                        // targets the strand directly.
                        var host = supportResources.GetPaint();
                        if (host != null)
                        {
                            return host.Wrap(strand, supportResources.GetClipBounds());
                        }
                        return new RequestBuilder2(t)
                                .SetTarget(strand)
                                .Build();
                    }
                            );
                ProcessDocument(s, firstElement.OwnerDocument, supportResources, parameter, cancellationToken);
                return;
            }
        }
        else
        {
            var throwUp = ((ResourceScope3 t) =>
                new PipelineBuilder2(t)
                        .UseItems(elements, bounds)
                        .SetCancellation(cancellationToken)
                        .Execute()
                    );
            // The owner document comes from the first element only, so all elements are taken to
            // share it.
            ProcessDocument(s, elements[0].OwnerDocument, supportResources, throwUp, cancellationToken);
        }
    }

    /// <summary>
    /// With no elements the canvas is cast to ImageElement4, so a canvas of another type throws
    /// InvalidCastException there. Its primary transform is drawn item by item when it is an
    /// ItemCollection16, drawn as one node otherwise, and skipped when it is null.
    /// </summary>
    public static void ProcessElementsWithContext(IResourceSession s, CancellationToken cancellationToken, Canvas b, SvgElement[] expressions)
    {
        if (expressions.Length == 0)
        {
            var set = ((ImageElement4)(object)b).GetPrimaryTransform();
            var connect = (object)set as ItemCollection16;
            if (connect != null)
            {
                foreach (FilterNode connectItem in connect)
                {
                    connectItem.Draw(s, cancellationToken);
                }
            }
            else if (set != null)
            {
                set.Draw(s, cancellationToken);
            }
            return;
        }
        var strand = ResourceScope3.Create(
                s.Source().GetSurface(),
                b.GetOwnerDocument()
                );
        try
        {
            var current = strand.CreateWriter();
            // Select is lazy, so Run executes for each element inside the foreach, while the scope
            // created above is still undisposed; null results are dropped before drawing.
            var enumerable = expressions.Select(
                    (SvgElement cData) => current.Run(cData, b)
                    ).Where(
                            (FilterNode expr) => expr != null
                            );
            foreach (FilterNode ch in enumerable)
            {
                ch.Draw(s, cancellationToken);
            }
        }
        finally
        {
            if (strand != null)
            {
                ((IDisposable)strand).Dispose();
            }
        }
    }

    /// <summary>
    /// Checks layouts against the height plus each layout's own top and bottom margins. With no
    /// paper layout it checks the header and footer, otherwise the paper layout, and in both cases
    /// the background when present. Once any check exceeds, every checked layout is resized to the
    /// height plus its own margins, even one that is already taller. Example: amount 500, margins
    /// 20 and 30 and a page end of 540 in Option14 units give 550 &gt; 540, so the end becomes
    /// CreateHzmSixth(550).
    /// </summary>
    private static PlotSurface AdjustPageHeights(double amount, PlotSurface goalFacade)
    {
        var flag = false;
        if (goalFacade.GetFooter().GetBackground() != null)
            {
                flag |= ExceedsPageHeight(goalFacade.GetFooter().GetBackground(), amount);
            }
        if (goalFacade.GetFooter().GetPaper() == null)
            {
                flag |= ExceedsPageHeight(goalFacade.GetFooter().GetHeader(), amount);
                flag |= ExceedsPageHeight(goalFacade.GetFooter().GetFooter(), amount);
                if (flag)
                    {
                        SetPageHeight(goalFacade.GetFooter().GetHeader(), amount);
                        SetPageHeight(goalFacade.GetFooter().GetFooter(), amount);
                    }
            }
        else
            {
                flag |= ExceedsPageHeight(goalFacade.GetFooter().GetPaper(), amount);
                if (flag)
                    {
                        SetPageHeight(goalFacade.GetFooter().GetPaper(), amount);
                    }
            }
        if (flag && goalFacade.GetFooter().GetBackground() != null)
            {
                SetPageHeight(goalFacade.GetFooter().GetBackground(), amount);
            }
        return goalFacade;
    }

    private static void SetPageHeight(PageLayout2 page, double displacement)
    {
        var text = page.GetPageSize();
        var cdval = displacement;
        text.SetEnd(Measurement.CreateHzmSixth(cdval + GetMarginSize(page.GetMargins().GetTop()) + GetMarginSize(page.GetMargins().GetBottom())));
    }

    private static bool ExceedsPageHeight(PageLayout2 page, double displacement)
    {
        var index = GetMarginSize(page.GetMargins().GetTop()) + GetMarginSize(page.GetMargins().GetBottom());
        return displacement + index > page.GetPageSize().End().ToUnit(TagKind.Option14);
    }

    private static double GetMarginSize(StateHandle margin)
    {
        // A margin still in its initial state counts as zero instead of being converted.
        if (margin.IsInitialState())
        {
            return 0.0;
        }
        return margin.GetSource().ToUnit(TagKind.Option14);
    }

    private static void ProcessDocument(IResourceSession s, DomDocument docAST, RenderState7 supportResources, Func<ResourceScope3, BoundsMeasurer> createEventStrand, CancellationToken cancellationToken)
    {
        var throwUp = ((ResourceScope3 t) =>
        {
            var use = createEventStrand(t);
            try
            {
                var novo = new LineLayouter(t.GetContext()).BuildRow(1).Item1;
                using (var letDecorate = new ShapeElement5(novo, docAST))
                {
                    // Index 0 is always taken and removed, so the loop ends only because Remove
                    // shrinks ChildCount. Afterwards the strand's only child is the container,
                    // which holds the former children in their order.
                    while (use.ChildCount() != 0)
                    {
                        var item = use[0];
                        letDecorate.Add(item);
                        use.Remove(item);
                    }
                    use.Add(letDecorate);
                    try
                    {
                        // Exceptions from Draw are caught and discarded, so the container and the
                        // strand are still disposed and the caller sees no error.
                        use.Draw(s, cancellationToken);
                    }
                    catch (Exception)
                    {}
                }
            }
            finally
            {
                if (use != null)
                {
                    ((IDisposable)use).Dispose();
                }
            }
        }
        );
        var activation = new ScopeGuard2<bool>(() => PageSettings3.ActivationAccess.GetIsActive(s.Source().GetSurface().GetFooter()), (bool offDebug) => { PageSettings3.ActivationAccess.SetIsActive(s.Source().GetSurface().GetFooter(), offDebug); }, true);
        try
        {
            var num = ResourceScope3.Create(s.Source().GetSurface(), docAST);
            try
            {
                num.CreateWriter();
                throwUp(num);
            }
            finally
            {
                if (num != null)
                {
                    ((IDisposable)num).Dispose();
                }
            }
        }
        finally
        {
            ((IDisposable)activation).Dispose();
        }
    }
}
