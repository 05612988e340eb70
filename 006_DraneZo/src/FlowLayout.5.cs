/// <summary>
/// Arranges a container's children into columns. Column count and width come from the column style.
/// A probe column is laid out once to measure the content. Flatten then reduces the probe to leaf
/// boxes, and a loop raises a candidate column height until those leaves fit within the allowed
/// number of breaks. The real columns are then laid out one after another, each resuming from the
/// previous column's break token. Finally they replace the container's children, and the container
/// and every column get one shared height.
/// </summary>
internal sealed class FlowLayout
{
    /// <summary>
    /// Yields the box itself for a BreakItem, a BlockBox or a box passing the first predicate. For
    /// a ContainerBox passing the second predicate, it recurses into children that pass the same
    /// predicate. Any other box yields nothing.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<LayoutBox> Flatten(LayoutBox box)
    {
        if (box is BreakItem || box is BlockBox || box.__n56b1b0279ca32f0ddd502089())
        {
            yield return box;
            yield break;
        }
        if (box is ContainerBox && box.__n2e2e211ac514fabb554d3ace())
        {
            foreach (LayoutBox child in box.__n8d5faa2d082b3fabcf299b62())
            {
                if (child.__n2e2e211ac514fabb554d3ace())
                {
                    foreach (LayoutBox leaf in Flatten(child))
                    {
                        yield return leaf;
                    }
                }
            }
        }
    }

    public static LayoutResult ArrangeColumns(LayoutContext context, ContainerBox containerBox, Length maxHeight, BreakToken breakToken, LayoutBox parentBox, FlowOptions options, bool flag, System.Collections.Generic.List<Annotation> annotations, System.Collections.Generic.List<Annotation> pendingAnnotations, System.Collections.Generic.List<Annotation> floatingAnnotations, System.Collections.Generic.List<Length> heights)
    {
        ContainerBox container = containerBox;
        ColumnStyle style = container.__nf9713b4de39f2a109e7d0321();
        // Under this balance mode, annotations gather into a local list instead of the caller's,
        // and they are placed on the container at the end of the method.
        if (container.__nf9713b4de39f2a109e7d0321().acih() == ColumnBalance.cdai)
        {
            annotations = new System.Collections.Generic.List<Annotation>();
        }

        container = container.__n2f03e43ad37cca8701e4ce68(container.__n8d5faa2d082b3fabcf299b62(), true, true);
        Length height = container.__nf9713b4de39f2a109e7d0321().achc();

        // A definite style height caps maxHeight at the container offset plus that height. It also
        // lets the column loop run past columnCount.
        bool fixedHeight;
        if (!height.azbk() && !height.azbn())
        {
            fixedHeight = true;
            maxHeight = (Length)System.Math.Min((float)maxHeight, (float)(container.__n78e24f42eaf3591a515b399a() + height));
        }
        else
        {
            fixedHeight = false;
        }

        LayoutEngine.estv(context, container, parentBox);
        Length available = container.__ncfea4878f1139fc3d845b92a();
        Length columnCount;
        Length columnWidth;
        // Only a count set: with available 600, count 3 and gap 20, width = (600 - 2*20)/3 ≈
        // 186.7.
        if (style.acmk().azbk() && !style.acmm().azbk())
        {
            columnCount = style.acmm();
            columnWidth = (Length)(System.Math.Max(0f, (float)available - ((float)columnCount - 1f) * (float)style.acnd()) / (float)columnCount);
        }
        else if (!style.acmk().azbk() && style.acmm().azbk())
        {
            // Only a width set: with available 600, width 200 and gap 20, count = floor(620/220) =
            // 2 and width = 620/2 - 20 = 290.
            columnCount = (Length)System.Math.Max(1, (int)System.Math.Floor((double)((float)(available + style.acnd()) / (float)(style.acmk() + style.acnd()))));
            columnWidth = (Length)((float)(available + style.acnd()) / (float)columnCount) - style.acnd();
        }
        else
        {
            // Both set: the count is the smaller of the style count and what fits, and never below
            // 1.
            columnCount = (Length)System.Math.Max(1, System.Math.Min((int)style.acmm(), (int)System.Math.Floor((double)((float)(available + style.acnd()) / (float)(style.acmk() + style.acnd())))));
            columnWidth = (Length)((float)(available + style.acnd()) / (float)columnCount) - style.acnd();
        }

        // Each call builds a new column box over the container's current children, binds it to
        // parentBox and gives it columnWidth. It serves both the probe and every real column.
        ItemFactory createColumn = () =>
        {
            ChildList items = new ChildList();
            foreach (LayoutBox item in container.__n8d5faa2d082b3fabcf299b62())
            {
                items.Add(item.__na9256134c1f52160d7e1d05b());
            }

            LayoutBox column = BoxFactory.dlbw(container.__nf4510cf8a00c19707932246f(), container, items, context.dhfw());
            BoxBinder.carn(column, parentBox, default(BindMode));
            column.__nb83dc9a2e5737dd16553adaf(true);
            column.__na87e7c1ca440b8254156bb9f(columnWidth);
            column.__nd80cd60a7f80bb895fd50d2e(container.__nd816be200ee7a802c08918dd());
            column.__n5aeb463e9090b3608600154e(container.__n78e24f42eaf3591a515b399a());
            return column;
        };

        // Kept so the last column can be laid out against the original limit rather than the
        // balanced one.
        Length savedHeight = maxHeight;
        LayoutBox probe = createColumn();
        // The probe gets throwaway annotation lists so that measuring adds nothing to the caller's
        // lists.
        LayoutBox measured = LayoutEngine.estq(context, probe, Length.azaz, breakToken, parentBox, options, flag, new System.Collections.Generic.List<Annotation>(), new System.Collections.Generic.List<Annotation>(), new System.Collections.Generic.List<Annotation>(), new System.Collections.Generic.List<Length>()).cehj();
        Length columnHeight = measured.__necb84a17b054a967c1880de9();
        // When acmo() is 0, the first guess is the total height split evenly, e.g. 900 over 3
        // columns gives 300.
        if (style.acmo() == 0)
        {
            columnHeight = (Length)((float)columnHeight / (float)columnCount);
        }

        LayoutBox[] leaves = EnumerableHelpers.ggbm<LayoutBox>(Flatten(measured));
        // Each leaf's bottom is measured from the top of the current column. If it passes
        // columnHeight while breaks remain, the excess is recorded and a new column starts at that
        // leaf. With a 300 height, a leaf ending at 320 records 20.
        while (true)
        {
            System.Collections.Generic.List<Length> overflows = new System.Collections.Generic.List<Length>();
            Length columnTop = measured.__n78e24f42eaf3591a515b399a();
            int breaks = 0;
            bool columnStart = true;
            bool overflowed = false;
            foreach (LayoutBox leaf in leaves)
            {
                Length leafHeight = leaf.__necb84a17b054a967c1880de9();
                Length bottom = leaf.__n768ccb2014cbfa9abffcb366() + leafHeight - columnTop;
                if (bottom > columnHeight)
                {
                    if ((Length)breaks < columnCount - (Length)1)
                    {
                        // A leaf that overflows at the very start of a column cannot be helped by
                        // breaking. Only its own excess is kept, and the pass stops.
                        if (columnStart)
                        {
                            overflows = new System.Collections.Generic.List<Length>();
                            overflows.Add(bottom - columnHeight);
                            overflowed = true;
                            break;
                        }
                        overflows.Add(bottom - columnHeight);
                        breaks++;
                        columnStart = true;
                        columnTop = leaf.__n768ccb2014cbfa9abffcb366();
                    }
                    else
                    {
                        // No breaks remain, so the content does not fit at this height.
                        overflowed = true;
                        break;
                    }
                }

                // This is cleared after every leaf, including one that just opened a column. A
                // later overflow in that column then counts as an ordinary break.
                columnStart = false;
            }

            // The loop ends when everything fit. It also ends when nothing was recorded, e.g. with
            // one column where no break is ever allowed, since growing by an empty list would
            // repeat forever.
            if (!overflowed || overflows.Count == 0)
            {
                break;
            }

            // The candidate height grows by the ggcf value of this pass's overflows before the
            // leaves are walked again.
            columnHeight = (Length)((float)columnHeight + (float)EnumerableHelpers.ggcf<Length>(overflows));
        }

        // Rounded up to a whole unit, e.g. 300.4 becomes 301, and then used to cap maxHeight.
        columnHeight = (Length)(float)System.Math.Ceiling((double)(float)columnHeight);
        maxHeight = (Length)System.Math.Min((float)maxHeight, (float)(container.__n78e24f42eaf3591a515b399a() + columnHeight));

        ChildList columns = new ChildList();
        LayoutStatus status = null;
        if (container.__n8d5faa2d082b3fabcf299b62().Count != 0)
        {
            int index = 0;
            // Each column resumes from the previous break token. The loop stops when layout
            // returns no box, when no token remains, or after columnCount columns unless
            // fixedHeight holds.
            do
            {
                if (index == (int)columnCount - 1)
                {
                    maxHeight = savedHeight;
                }

                LayoutBox column = createColumn();

                // In this writing mode columns are placed from the far edge. Index 0 with width
                // 186 in 600 sits at offset 414. Otherwise index 2 with width 186 and gap 20 sits
                // at 412.
                if (style.acjd() == WritingMode.ayep)
                {
                    column.__nd80cd60a7f80bb895fd50d2e(column.__n3e73c8a9a3e8ccbdf9eb181a() + (container.__ncfea4878f1139fc3d845b92a() - (Length)((index + 1) * (float)columnWidth) - (Length)index * style.acnd()));
                }
                else
                {
                    column.__nd80cd60a7f80bb895fd50d2e(column.__n3e73c8a9a3e8ccbdf9eb181a() + (Length)(index * (float)(columnWidth + style.acnd())));
                }

                // The shared annotation lists are passed here, unlike the probe.
                LayoutResult result = LayoutEngine.estq(context, column, maxHeight, breakToken, parentBox, options, flag, annotations, pendingAnnotations, floatingAnnotations, null);
                LayoutBox laidOut = result.cehj();
                if (laidOut == null)
                {
                    break;
                }

                BreakToken next = result.cehl();
                status = result.cehn();
                breakToken = next;
                columns.Add(laidOut);
                if (breakToken == null)
                {
                    break;
                }

                index++;
            }
            while (index != (int)columnCount || fixedHeight);
        }
        else
        {
            // A container with no children produces no columns, takes a default status and returns
            // no break token.
            status = new LayoutStatus(LayoutDefaults.jid.cdac, null);
            breakToken = null;
        }

        // Children exist but even the first column produced no box, so a result with no box is
        // returned, carrying a break token built from the current one.
        if (container.__n8d5faa2d082b3fabcf299b62().Count > 0 && columns.Count == 0)
        {
            return new LayoutResult(null, new BreakToken(breakToken.cncz(), (System.Collections.Generic.IEnumerable<BreakToken>)null), new LayoutStatus(LayoutDefaults.jid.cdac, null), new System.Collections.Generic.List<Length>(), false);
        }

        // The laid-out columns become the container's children.
        container.__na53baa31382cb800fbcb28a5(columns);
        if (container.__n8d5faa2d082b3fabcf299b62().Count != 0)
        {
            // The column heights, extended through ggbs by the __na1ab value when it is set and by
            // the __n0f33 value, are reduced by ggcg to the container height. Every column then
            // receives that height.
            System.Collections.Generic.IEnumerable<Length> childHeights = EnumerableHelpers.ggbz<LayoutBox, Length>((System.Collections.Generic.IEnumerable<LayoutBox>)container.__n8d5faa2d082b3fabcf299b62(), child => child.__necb84a17b054a967c1880de9());
            Length minHeight = container.__na1ab36104cf11d8c1b741dfb();
            if (!minHeight.azbk())
            {
                childHeights = EnumerableHelpers.ggbs<Length>(childHeights, container.__na1ab36104cf11d8c1b741dfb());
            }

            childHeights = EnumerableHelpers.ggbs<Length>(childHeights, container.__n0f3394321ba1b295502f2a79());
            container.__n122dd136722118ebce6b0914(EnumerableHelpers.ggcg<Length>(childHeights));
            foreach (LayoutBox child in container.__n8d5faa2d082b3fabcf299b62())
            {
                child.__n122dd136722118ebce6b0914(container.__necb84a17b054a967c1880de9());
            }
        }
        else
        {
            container.__n122dd136722118ebce6b0914((Length)0);
        }

        // The annotations collected locally under this balance mode are placed onto the container
        // here.
        if (container.__nf9713b4de39f2a109e7d0321().acih() == ColumnBalance.cdai)
        {
            foreach (Annotation annotation in annotations)
            {
                AnnotationPlacer.efed(context, 1, options, annotation, container, false);
            }
        }

        // The result carries one offset of zero.
        System.Collections.Generic.List<Length> offsets = new System.Collections.Generic.List<Length>();
        offsets.Add((Length)0);
        return new LayoutResult(container, breakToken, status, offsets, false);
    }

    /// <summary>
    /// Signature of the column factory used for the probe and for each real column.
    /// </summary>
    private delegate LayoutBox ItemFactory();
}
