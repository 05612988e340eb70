/*
 * Turns one page's extracted content into an ozu node tree; the file also declares a one-argument
 * lookup function and an abstract numeric value base. PageTextBuilder.Build first gathers the
 * page's tables, images, text blocks and outlines, dropping images, blocks and outlines for which
 * tableRegions reports a match on this page. It then walks the text blocks in order. Before each
 * block it moves the still-unplaced images that relate to that block out of the shared images list
 * and emits pending tables whose top lies above the block's middle; the block then becomes a wd of
 * text elements or, for an ivl, a ttm. Images and tables left unclaimed are appended at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;
using DraneZo;

internal sealed class PageTextBuilder
{
    private readonly Page page;

    private readonly string sourceName;

    /// <summary>
    /// Sorted images not yet placed; SplitImagesAround removes each image it assigns to a block, so
    /// whatever is left after all blocks goes to AddRemainingImages.
    /// </summary>
    private readonly LinkedList<ygc> images;

    private readonly List<xtn> textBlocks;

    private readonly List<tof> outlines;

    /// <summary>
    /// Ordering used both to sort the collected images and to sort each group in GroupIntoRows.
    /// </summary>
    private readonly zng<ygc> imageComparer;

    private readonly jto imageExtractor;

    private readonly wlr outlineProvider;

    private readonly wpv textBlockExtractor;

    /// <summary>
    /// Consulted to filter images, blocks and outlines and to list the page's table regions.
    /// </summary>
    private readonly rpj tableRegions;

    /// <summary>
    /// One reader per table region of the page; a reader is emitted by AddTablesAbove or
    /// AddRemainingTables only while its IsBuilt reports false.
    /// </summary>
    private readonly List<PdfTableReader> tables;

    /// <summary>
    /// Receives the page, a name and the objects later asked for images (c), outlines (d), text
    /// blocks (e) and table regions (f); the lists start empty and fill only during Build.
    /// </summary>
    public PageTextBuilder(Page a, string b, jto c, wlr d, wpv e, rpj f)
    {
        page = a;
        sourceName = b;
        images = new LinkedList<ygc>();
        textBlocks = new List<xtn>();
        outlines = new List<tof>();
        imageComparer = zng<ygc>.gmpz(new wyy());
        imageExtractor = c;
        outlineProvider = d;
        textBlockExtractor = e;
        tableRegions = f;
        tables = new List<PdfTableReader>();
    }

    /// <summary>
    /// The collection steps must run before BuildDocument, which reads textBlocks, consumes images,
    /// checks outlines while assembling text and emits the readers in tables.
    /// </summary>
    public ozu Build()
    {
        CollectTables();
        CollectImages();
        CollectTextBlocks();
        CollectOutlines();
        return BuildDocument();
    }

    /// <summary>
    /// Creates a PdfTableReader for every region tableRegions.etgg lists for this page number,
    /// passing the page's haxf along.
    /// </summary>
    private List<rpj.rpl> CollectTables()
    {
        List<rpj.rpl> list = tableRegions.etgg(page.Number);
        foreach (rpj.rpl item in list)
        {
            tables.Add(new PdfTableReader(item, page.haxf));
        }
        return list;
    }

    /// <summary>
    /// Order inside the loop matters: images are split off first so the block's segments exist, and
    /// tables lying above the block are emitted before the block itself so they precede it in the
    /// document.
    /// </summary>
    private ozu BuildDocument()
    {
        ozu document = new ozu();
        foreach (xtn block in textBlocks)
        {
            PageSegments segments = SplitImagesAround(block);
            AddTablesAbove(document, block);
            if (block is ivl)
            {
                AddStructuredBlock(segments, document, block);
            }
            else
            {
                AddTextBlock(segments, document, block);
            }
        }
        AddRemainingImages(document);
        AddRemainingTables(document);
        return document;
    }

    /// <summary>
    /// Appends, in list order, each table for which IsBuilt still reports false once all blocks
    /// were handled.
    /// </summary>
    private void AddRemainingTables(ozu a)
    {
        foreach (PdfTableReader table in tables)
        {
            if (table.IsBuilt())
            {
                continue;
            }
            AddTable(table, a);
        }
    }

    /// <summary>
    /// A pending table is emitted in front of the current block when its top edge lies above the
    /// block's middle.
    /// </summary>
    private void AddTablesAbove(ozu a, xtn b)
    {
        foreach (PdfTableReader table in tables)
        {
            if (table.IsBuilt())
            {
                continue;
            }
            if (IsTableAbove(b, table))
            {
                AddTable(table, a);
            }
        }
    }

    /// <summary>
    /// Each table is wrapped in its own new wd built from the reader's cell grid and appended to
    /// the document.
    /// </summary>
    private void AddTable(PdfTableReader a, ozu b)
    {
        yge value = a.BuildCellGrid();
        wd wd = new wd();
        wd.__n7c5687711c5edb5743a521f1(value);
        b.echa(wd);
    }

    /// <summary>
    /// Adds one wvn per image to b's child collection in the given order, recording the side c;
    /// unlike AddImageRows, this sets the side through fxlb.
    /// </summary>
    private void AddImageNodes(ICollection<ygc> a, lzn b, wvn.wvo c)
    {
        foreach (ygc item in a)
        {
            wvn wvn = new wvn();
            wvn.fxkz(item.gfez());
            wvn.fxlb(c);
            wvn.fxld(item.gffb());
            wvn.fxlf(item.gffd());
            b.__n388c4d4a99d72408634dd4e0().Add(wvn);
        }
    }

    /// <summary>
    /// Each row becomes a separate wd appended to the document before its images are added, so rows
    /// keep GroupIntoRows' order and come ahead of the block's own node.
    /// </summary>
    private void AddImageRows(ozu a, List<List<ygc>> b)
    {
        wd wd = default(wd);
        foreach (List<ygc> item in b)
        {
            wd = new wd();
            a.echa(wd);
            using (List<ygc>.Enumerator enumerator2 = item.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    ygc current = enumerator2.Current;
                    wvn value = new wvn();
                    value.fxkz(current.gfez());
                    value.fxld(current.gffb());
                    value.fxlf(current.gffd());
                    wvn x = value;
                    wd.__n7c5687711c5edb5743a521f1(x);
                }
            }
        }
    }

    private void AddTextBlock(PageSegments a, ozu b, xtn c)
    {
        // Private copy of the anchored images, so TryTakeAnchoredImage can remove each one as it
        // is emitted without touching the segment list.
        LinkedList<ygc> linkedList = new LinkedList<ygc>();
        foreach (ygc image in a.InlineItems)
        {
            linkedList.AddLast(image);
        }
        wd wd = new wd();
        AddImageRows(b, a.Columns);
        AddImageNodes(a.LeftItems, wd, wvn.wvo.Left);
        StringBuilder stringBuilder = new StringBuilder();
        // owner and element describe the text element being filled; stringBuilder holds its text
        // until Subtitle is called when the element is closed.
        NodeOwner owner = null;
        IRenderable element = null;
        for (int i = 0; i < c.gcav().Count; i++)
        {
            List<TextFragment> list = c.gcav()[i];
            for (int j = 0; j < list.Count; j++)
            {
                TextFragment textFragment = list[j];
                // An image anchored to this fragment is placed before the fragment's text and
                // closes the open element, so text after the image starts a new element.
                if (TryTakeAnchoredImage(linkedList, textFragment, out var dest))
                {
                    wvn value2 = new wvn();
                    value2.fxkz(dest.gfez());
                    value2.fxld(dest.gffb());
                    value2.fxlf(dest.gffd());
                    wvn x = value2;
                    wd.__n7c5687711c5edb5743a521f1(x);
                    if (element != null)
                    {
                        element.Subtitle(stringBuilder.ToString());
                        element = null;
                        owner = null;
                        stringBuilder = new StringBuilder();
                    }
                }
                bool flag = false;
                // flag records whether the fragment matches an outline; outline is read only when
                // flag is true.
                if (xco.fytx(textFragment, outlines, out var outline))
                {
                    flag = true;
                }
                // Without an open element, the fragment opens a TitledElement carrying the
                // outline's fema() when it matched an outline, otherwise a hik.
                if (element == null)
                {
                    if (flag)
                    {
                        element = new TitledElement(outline.fema());
                    }
                    else
                    {
                        element = new hik();
                    }
                    wd.__n7c5687711c5edb5743a521f1(element);
                    owner = NodeOwner.dygi(textFragment.TextState);
                    element.Owner(owner);
                    stringBuilder.Append(textFragment.Text);
                    xco.fytt(list, j, stringBuilder);
                    continue;
                }
                TitledElement titled = element as TitledElement;
                // The fragment joins the open element only when xco.fytv accepts it against the
                // current owner and the kinds agree: plain text after a hik, or a fragment of the
                // same outline after a TitledElement. The && order keeps outline from being
                // dereferenced when flag is false.
                if (xco.fytv(owner, textFragment.TextState) && ((element is hik && !flag) || (element is TitledElement && flag && titled.GetTitle() == outline.fema())))
                {
                    stringBuilder.Append(textFragment.Text);
                    xco.fytt(list, j, stringBuilder);
                    continue;
                }
                // Otherwise the open element is closed with its text and a new element starts with
                // this fragment, so a rejected fragment or a change of outline splits the text.
                element.Subtitle(stringBuilder.ToString());
                stringBuilder = new StringBuilder();
                stringBuilder.Append(textFragment.Text);
                xco.fytt(list, j, stringBuilder);
                if (flag)
                {
                    element = new TitledElement(outline.fema());
                }
                else
                {
                    element = new hik();
                }
                wd.__n7c5687711c5edb5743a521f1(element);
                owner = NodeOwner.dygi(textFragment.TextState);
                element.Owner(owner);
            }
            // A paragraph break reported after line i closes the open element; the next line then
            // opens a fresh one.
            if (AppendLineBreak(c.gcav(), i, stringBuilder) && element != null)
            {
                element.Subtitle(stringBuilder.ToString());
                element = null;
                owner = null;
                stringBuilder = new StringBuilder();
            }
        }
        // AppendLineBreak returns false after the final line, so the last open element receives
        // its text here.
        if (element != null)
        {
            element.Subtitle(stringBuilder.ToString());
        }
        // Right-side images come last in the wd, after all text elements, while left-side images
        // were added first.
        AddImageNodes(a.RightItems, wd, wvn.wvo.Right);
        b.echa(wd);
    }

    /// <summary>
    /// Appends the separator between line b and line b+1 to c and returns true only when a
    /// paragraph break was written. Each line needs at least one fragment, since the first and last
    /// are indexed directly.
    /// </summary>
    private bool AppendLineBreak(List<List<TextFragment>> a, int b, StringBuilder c)
    {
        // After the last line nothing is appended; the caller closes the element itself.
        if (b >= a.Count - 1)
        {
            return false;
        }
        List<TextFragment> list = a[b];
        List<TextFragment> list2 = a[b + 1];
        string text = list[list.Count - 1].Text;
        string text2 = list2[0].Text;
        // A space joins the lines unless the next line starts with '-' or this line ends with '-'
        // or a soft hyphen, so 'exam-' followed by 'ple' yields 'exam-ple' with no space.
        if (!list2[0].Text.StartsWith("-"))
        {
            if (!text.EndsWith("-") && !text.EndsWith("\u00AD"))
            {
                c.Append(' ');
            }
        }
        // Lines whose boundary fragments match outlines with equal fema() never get a paragraph
        // break, keeping a wrapped heading together.
        if (xco.fytx(list[list.Count - 1], outlines, out var lastOutline) && xco.fytx(list2[0], outlines, out var firstOutline) && lastOutline.fema() == firstOutline.fema())
        {
            return false;
        }
        // Short boundary texts are replaced by xco.fytr and xco.fyts results before the break
        // test, with 25 and 10 passed as the lengths.
        if (text.Length < 25)
        {
            text = xco.fytr(list, 25);
        }
        if (text2.Length < 10)
        {
            text2 = xco.fyts(list2, 10);
        }
        // A break adds two spaces and a newline after any single space appended above.
        if (IsParagraphBreak(text, text2))
        {
            c.Append(' ').Append(' ');
            c.Append('\n');
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides a paragraph break from the end text a of one line and the start text b of the next.
    /// In the class [,-:] the hyphen forms a range, so it accepts any character from ',' to ':',
    /// which covers , - . / the digits and the colon.
    /// </summary>
    private static bool IsParagraphBreak(string a, string b)
    {
        if (RegexManager.hcfk(a, "\\.\\.\\.", System.Text.RegularExpressions.RegexOptions.Compiled) && RegexManager.hcfk(b, "[,-:]", System.Text.RegularExpressions.RegexOptions.Compiled))
        {
            return true;
        }
        if (RegexManager.hcfk(a, "[,-:]", System.Text.RegularExpressions.RegexOptions.Compiled) && RegexManager.hcfk(b, "\\.\\.\\.", System.Text.RegularExpressions.RegexOptions.Compiled))
        {
            return true;
        }
        // A next line starting with a digit counts as a new paragraph whatever a holds.
        if (RegexManager.hcfk(b, "^[0-9]", System.Text.RegularExpressions.RegexOptions.Compiled))
        {
            return true;
        }
        if (RegexManager.hcfk(a, "[,]$", System.Text.RegularExpressions.RegexOptions.Compiled) && (RegexManager.hcfk(b, "[,-:]", System.Text.RegularExpressions.RegexOptions.Compiled) || RegexManager.hcfk(b, "^[0-9]", System.Text.RegularExpressions.RegexOptions.Compiled)))
        {
            return true;
        }
        // A next line starting with ?, !, ; or © also starts a new paragraph.
        if (RegexManager.hcfk(b, "^[?!;©]", System.Text.RegularExpressions.RegexOptions.Compiled))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Emits an ivl block as a single ttm: left images, then a hik holding the cnek() text with its
    /// Bold flag cleared, then right images, with inline images placed at the very front or end.
    /// </summary>
    private void AddStructuredBlock(PageSegments a, ozu b, xtn c)
    {
        AddImageRows(b, a.Columns);
        ivl block = (ivl)c;
        ttm ttm = new ttm(block.cneg(), block.cnee());
        hik hik = new hik();
        hik.Subtitle(block.cnek());
        hik.Owner(NodeOwner.dygj(block.cnei()));
        NodeOwner style = hik.Style();
        // Reads the style flags, clears only Bold and writes them back, leaving the other flags as
        // they were.
        style.dygh(style.dygg() & ~FontStyles.Bold);
        AddImageNodes(a.LeftItems, ttm, wvn.wvo.Left);
        ttm.__n7c5687711c5edb5743a521f1(hik);
        ygc.ygd placement;
        foreach (ygc item in a.InlineItems)
        {
            placement = ResolvePlacement(block, item);
            wvn wvn = new wvn();
            wvn.fxkz(item.gfez());
            wvn.fxld(item.gffb());
            wvn.fxlf(item.gffd());
            wvn value = wvn;
            // Left-resolved inline images go to index 0, ahead of the left-side images and the
            // hik; Right ones are appended before the right-side images added next. Any other
            // placement adds no node.
            if (placement == ygc.ygd.Left)
            {
                ttm.__n388c4d4a99d72408634dd4e0().Insert(0, value);
            }
            else if (placement == ygc.ygd.Right)
            {
                ttm.__n388c4d4a99d72408634dd4e0().Add(value);
            }
        }
        AddImageNodes(a.RightItems, ttm, wvn.wvo.Right);
        b.echa(ttm);
    }

    /// <summary>
    /// Does nothing when blocks claimed every image. Otherwise the leftover images are grouped into
    /// rows, each row is appended as its own wd, and the list is cleared so a repeated call adds
    /// nothing.
    /// </summary>
    private void AddRemainingImages(ozu a)
    {
        if (images.Count > 0)
        {
            List<List<ygc>> list = new List<List<ygc>>();
            // A copy is grouped because GroupIntoRows sorts the list it receives.
            GroupIntoRows(new List<ygc>(images), list);
            foreach (List<ygc> item in list)
            {
                wd wd = new wd();
                foreach (ygc item2 in item)
                {
                    wvn value = new wvn();
                    value.fxkz(item2.gfez());
                    value.fxld(item2.gffb());
                    value.fxlf(item2.gffd());
                    wvn wvn = value;
                    wd.__n388c4d4a99d72408634dd4e0().Add(wvn);
                }
                a.echa(wd);
            }
            images.Clear();
        }
    }

    /// <summary>
    /// Keeps the outlines from outlineProvider except those whose feme() rectangle
    /// tableRegions.etgm matches on this page.
    /// </summary>
    private void CollectOutlines()
    {
        foreach (tof item in outlineProvider.fvcd(page))
        {
            if (tableRegions.etgm(item.feme(), page.Number))
            {
                continue;
            }
            outlines.Add(item);
        }
    }

    private void CollectImages()
    {
        List<ygc> list = imageExtractor.csfj(page);
        // SplitImagesAround stops at the first image classed Lower than a block, so the order set
        // here decides which images each block examines.
        list.Sort(imageComparer);
        foreach (ygc item in list)
        {
            if (tableRegions.etgm(item.gfff(), page.Number))
            {
                continue;
            }
            images.AddLast(item);
        }
    }

    private void CollectTextBlocks()
    {
        foreach (xtn item in textBlockExtractor.fvwy(page))
        {
            // Blocks whose gcat() rectangle tableRegions.etgl matches on this page, with 0.005
            // passed as the third argument, are not turned into text.
            if (tableRegions.etgl(item.gcat(), page.Number, 0.005))
            {
                continue;
            }
            textBlocks.Add(item);
        }
    }

    /// <summary>
    /// Classifies each remaining image against block a with noe.dono and moves the ones it claims
    /// out of images into the returned segments; unclaimed images stay for later blocks.
    /// </summary>
    private PageSegments SplitImagesAround(xtn a)
    {
        LinkedListNode<ygc> linkedListNode = images.First;
        List<ygc> list = null;
        PageSegments result = new PageSegments();
        noe.nof nof;
        while (linkedListNode != null)
        {
            // next is read before any removal because LinkedList.Remove detaches the node, after
            // which its Next is null.
            LinkedListNode<ygc> next = linkedListNode.Next;
            nof = noe.dono(linkedListNode.Value.gfff(), a.gcat());
            // The first image classed Lower ends the walk; later images are not examined for this
            // block.
            if (nof == noe.nof.Lower)
            {
                break;
            }
            switch (nof)
            {
            case noe.nof.Intersected:
            case noe.nof.Contained:
                // An overlapping image becomes inline if it has an anchor fragment, otherwise it
                // goes above when its centre is above the block's middle, else it stays for later
                // blocks.
                if (TryFindAnchor(a, linkedListNode.Value, out var anchor))
                {
                    linkedListNode.Value.gfew(ygc.ygd.Inline);
                    linkedListNode.Value.gfey(anchor);
                    result.InlineItems.Add(linkedListNode.Value);
                    images.Remove(linkedListNode);
                }
                else if (IsAboveMiddle(a, linkedListNode.Value))
                {
                    linkedListNode.Value.gfew(ygc.ygd.Above);
                    if (list == null)
                    {
                        list = new List<ygc>();
                    }
                    list.Add(linkedListNode.Value);
                    images.Remove(linkedListNode);
                }
                break;
            case noe.nof.LeftTop:
            case noe.nof.RightTop:
            {
                noe.donm(a.gcat(), out var start, out var end);
                // Tolerance is a tenth of the block span divided by its line count: with start.Y
                // 100, end.Y 160 and 6 lines it is 0.1 * 60 / 6 = 1, so only an image with LLY
                // strictly between 99 and 101 becomes a side image.
                double num = 0.1 * (end.Y - start.Y) / (double)a.gcav().Count;
                if (linkedListNode.Value.gfff().LLY < start.Y + num && linkedListNode.Value.gfff().LLY > start.Y - num)
                {
                    // LeftTop gives Left and RightTop gives Right; the side is then read back to
                    // choose the list.
                    linkedListNode.Value.gfew((nof != noe.nof.RightTop) ? ygc.ygd.Left : ygc.ygd.Right);
                    if (linkedListNode.Value.gfev() == ygc.ygd.Right)
                    {
                        result.RightItems.Add(linkedListNode.Value);
                    }
                    else
                    {
                        result.LeftItems.Add(linkedListNode.Value);
                    }
                    images.Remove(linkedListNode);
                }
                break;
            }
            // Images classed Higher go straight into the rows above the block.
            case noe.nof.Higher:
                linkedListNode.Value.gfew(ygc.ygd.Above);
                if (list == null)
                {
                    list = new List<ygc>();
                }
                list.Add(linkedListNode.Value);
                images.Remove(linkedListNode);
                break;
            case noe.nof.Left:
                // A side image taller than the block is handled like an overlapping one: above the
                // middle it joins the rows above, otherwise it stays unclaimed.
                if (IsTallerThan(a, linkedListNode.Value))
                {
                    if (IsAboveMiddle(a, linkedListNode.Value))
                    {
                        linkedListNode.Value.gfew(ygc.ygd.Above);
                        if (list == null)
                        {
                            list = new List<ygc>();
                        }
                        list.Add(linkedListNode.Value);
                        images.Remove(linkedListNode);
                    }
                }
                else
                {
                    linkedListNode.Value.gfew(ygc.ygd.Left);
                    result.LeftItems.Add(linkedListNode.Value);
                    images.Remove(linkedListNode);
                }
                break;
            case noe.nof.Right:
                if (IsTallerThan(a, linkedListNode.Value))
                {
                    if (IsAboveMiddle(a, linkedListNode.Value))
                    {
                        linkedListNode.Value.gfew(ygc.ygd.Above);
                        if (list == null)
                        {
                            list = new List<ygc>();
                        }
                        list.Add(linkedListNode.Value);
                        images.Remove(linkedListNode);
                    }
                }
                else
                {
                    result.RightItems.Add(linkedListNode.Value);
                    linkedListNode.Value.gfew(ygc.ygd.Right);
                    images.Remove(linkedListNode);
                }
                break;
            }
            linkedListNode = next;
        }
        // Above-block images are grouped into rows stored in Columns, which the callers emit
        // before the block.
        if (list != null)
        {
            GroupIntoRows(list, result.Columns);
        }
        return result;
    }

    /// <summary>
    /// True when the table's top edge URY lies above the block's vertical middle: for a block from
    /// 100 to 160 the middle is 130, so a table with URY 140 is placed before it.
    /// </summary>
    private bool IsTableAbove(xtn a, PdfTableReader b)
    {
        noe.donm(a.gcat(), out var start, out var end);
        double num = b.GetPageRect().URY;
        double y = start.Y + (end.Y - start.Y) / 2.0;
        return num > y;
    }

    /// <summary>
    /// Compares the image's vertical centre, not its edges, with the block's middle.
    /// </summary>
    private bool IsAboveMiddle(xtn a, ygc b)
    {
        noe.donm(a.gcat(), out var start, out var end);
        double num = start.Y + (end.Y - start.Y) / 2.0;
        return b.gfff().LLY + (b.gfff().URY - b.gfff().LLY) / 2.0 > num;
    }

    /// <summary>
    /// Height test against the block span end.Y - start.Y; an equal height is not taller.
    /// </summary>
    private bool IsTallerThan(xtn a, ygc b)
    {
        noe.donm(a.gcat(), out var start, out var end);
        return b.gfff().URY - b.gfff().LLY > end.Y - start.Y;
    }

    /// <summary>
    /// Sorts a in place, then splits it into rows: each image is compared only with the image just
    /// before it, joining the current row at its front (Left, LeftBottom) or end (Right,
    /// RightBottom); any other relation starts a new row.
    /// </summary>
    private void GroupIntoRows(List<ygc> a, List<List<ygc>> b)
    {
        a.Sort(imageComparer);
        List<ygc> list = null;
        ygc previous = null;
        foreach (ygc item in a)
        {
            // The first image opens the first row.
            if (previous == null)
            {
                list = new List<ygc>();
                list.Add(item);
                previous = item;
                b.Add(list);
                continue;
            }
            switch (noe.dono(item.gfff(), previous.gfff().ToPoints()))
            {
            case noe.nof.Left:
            case noe.nof.LeftBottom:
                list.Insert(0, item);
                break;
            case noe.nof.Right:
            case noe.nof.RightBottom:
                list.Add(item);
                break;
            default:
                list = new List<ygc>();
                list.Add(item);
                b.Add(list);
                break;
            }
            previous = item;
        }
    }

    /// <summary>
    /// Finds the first image whose gfex() equals fragment b by ==, removes it from a and returns
    /// it, so each anchored image is emitted once; an empty list returns false at once.
    /// </summary>
    private bool TryTakeAnchoredImage(LinkedList<ygc> a, TextFragment b, out ygc c)
    {
        c = null;
        if (a.Count == 0)
        {
            return false;
        }
        LinkedListNode<ygc> linkedListNode = a.First;
        while (linkedListNode != null)
        {
            LinkedListNode<ygc> next = linkedListNode.Next;
            if (linkedListNode.Value.gfex() == b)
            {
                c = linkedListNode.Value;
                a.Remove(linkedListNode);
                return true;
            }
            linkedListNode = next;
        }
        return false;
    }

    /// <summary>
    /// Only Inline images are re-sided. An image whose left edge is nearer to start.X than to
    /// end.X goes Left, otherwise Right.
    /// </summary>
    private ygc.ygd ResolvePlacement(ivl a, ygc b)
    {
        if (b.gfev() == ygc.ygd.Inline)
        {
            noe.donl(a.gcat(), out var start, out var end);
            if (Math.Abs(b.gfff().LLX - start.X) < Math.Abs(b.gfff().LLX - end.X))
            {
                return ygc.ygd.Left;
            }
            return ygc.ygd.Right;
        }
        return b.gfev();
    }

    /// <summary>
    /// Picks the fragment nearest to the image as its anchor, measuring from the image's right edge
    /// at its vertical centre to each fragment's left edge at its vertical centre.
    /// </summary>
    private bool TryFindAnchor(xtn a, ygc b, out TextFragment c)
    {
        c = null;
        double num = noe.donj(a.gcat());
        if (num <= 0.0)
        {
            return false;
        }
        // Images taller than 1.3 times the per-line share of donj are not anchored: with donj 60
        // and 6 lines the share is 10 and the limit 13. With no lines the share is infinite, the
        // test passes and the empty search returns false.
        double num2 = num / (double)a.gcav().Count;
        if (b.gfff().Height > 1.3 * num2)
        {
            return false;
        }
        Point point = new Point(b.gfff().URX, b.gfff().LLY + (b.gfff().URY - b.gfff().LLY) / 2.0);
        Point point2 = new Point(0.0, 0.0);
        double num3 = double.MaxValue;
        TextFragment textFragment = null;
        foreach (List<TextFragment> item in a.gcav())
        {
            foreach (TextFragment item2 in item)
            {
                point2.X = item2.Rectangle.LLX;
                point2.Y = item2.Rectangle.LLY + (item2.Rectangle.URY - item2.Rectangle.LLY) / 2.0;
                double num4 = Point.Distance(point, point2);
                // Strict < keeps the first fragment found when distances tie.
                if (num4 < num3)
                {
                    textFragment = item2;
                    num3 = num4;
                }
            }
        }
        if (textFragment == null)
        {
            return false;
        }
        c = textFragment;
        return true;
    }

    /// <summary>
    /// Result of SplitImagesAround for one block: Columns holds the rows of images above it, the
    /// other lists hold the side and inline images.
    /// </summary>
    private sealed class PageSegments
    {
        public List<List<ygc>> Columns;

        public List<ygc> LeftItems;

        public List<ygc> RightItems;

        public List<ygc> InlineItems;

        public PageSegments()
        {
            Columns = new List<List<ygc>>();
            LeftItems = new List<ygc>();
            RightItems = new List<ygc>();
            InlineItems = new List<ygc>();
        }
    }
}
/// <summary>
/// Takes at least one argument: the first argument's string is turned into an index by fli.bvew,
/// and b.cqlt().cbxf returns the value at that index.
/// </summary>
internal sealed class IndexLookupFunction : agh
{
    public override int MinArgumentCount()
    {
        return 1;
    }

    public override bool __nffa3aef74fe2f1d34f8af397()
    {
        return true;
    }

    public override qvs Evaluate(qvs[] a, jki b)
    {
        string text = a[0].__n0357113b9af4ea8887b1a4d7();
        // A null name and a negative index both throw nox; in the second case the message carries
        // the rejected name.
        if (text == null)
        {
            throw new nox("Requested font dictionary name is null.");
        }
        int num = fli.bvew(text);
        if (num < 0)
        {
            throw new nox("Requested font dictionary is invalid:" + text);
        }
        return b.cqlt().cbxf(num);
    }
}
/// <summary>
/// Abstract numeric value with conversions to double, int, long and float plus ordering through
/// CompareTo(object).
/// </summary>
internal abstract class NumericValue : nwu, IComparable<object>
{
    public abstract int CompareTo(object other);

    public abstract double AsDouble();

    public abstract int AsInt();

    public abstract long AsLong();

    /// <summary>
    /// Narrows AsDouble; values beyond float range become infinity and extra precision is rounded
    /// away.
    /// </summary>
    public virtual float AsFloat()
    {
        float result = (float)AsDouble();
        return result;
    }

    /// <summary>
    /// Hands itself to the visitor's __n0f5fcdb2f0aa46838522c87b method and always returns true.
    /// </summary>
    public override bool Accept(zvj a)
    {
        a.__n0f5fcdb2f0aa46838522c87b(this);
        return true;
    }
}
