/*
 * Keeps a lazily built, contiguous list of page layouts starting at the declaration's first page
 * and maps window slots onto those pages. Configure sets the window's starting page and slot and
 * clears the offset cache. Slot methods walk forward from that slot and move to the next page
 * whenever a page's slot count is used up. GetPage creates missing pages in order. When a page's
 * draft state or pinning changes, GetPage rebuilds that page and drops every page after it,
 * releasing each dropped layout to the declaration.
 */
using System;
using System.Collections.Generic;

internal sealed class PageWindow
{
    /// <summary>
    /// pages[i] always holds the layout for page firstPage + i.
    /// </summary>
    private int firstPage;

    private int startOffset;

    private int startSlot;

    private bool compact;

    private List<LabelBinding2> pages = new();

    /// <summary>
    /// Absolute page to build in pinned form, or -1 for none. pinnedIndex records which list index
    /// currently holds the pinned build.
    /// </summary>
    private int pinnedPage = -1;

    private int pinnedIndex = -1;

    /// <summary>
    /// One-entry cache for ResolveOffset. Configure resets both fields to -1.
    /// </summary>
    private int cachedSlot = -1;

    private int cachedOffset = -1;

    private ResourceLoader6 idSource;

    private Declaration2 declaration;

    public PageWindow(ResourceLoader6 loader, Declaration2 decl)
    {
        idSource = loader;
        declaration = decl;
        firstPage = decl.GetFirstPage();
    }

    /// <summary>
    /// ModeDirect takes an absolute page number, and ModeWindow takes an offset from the page given
    /// to Configure.
    /// </summary>
    public static int ModeDirect = 0;

    public static int ModeWindow = 1;

    public void Configure(int page, int slot, bool compactLayout)
    {
        // Example with firstPage 3 and page 5: startOffset is 3, and window page 0 maps to 3 + 0 +
        // 3 - 1 = 5.
        startOffset = page - firstPage + 1;
        startSlot = slot;
        compact = compactLayout;
        cachedSlot = -1;
        cachedOffset = -1;
    }

    public void Pin(int page)
    {
        pinnedPage = page;
    }

    /// <summary>
    /// Steps one slot at a time from startSlot, wrapping to the next window page whenever position
    /// reaches the current page's slot count. Returns the placement offset of the page where the
    /// slot lands. Example: with startSlot 2 and a 4-slot first page, slot 2 steps to position 3
    /// and then 4, which wraps to window page 1.
    /// </summary>
    public int ResolveOffset(int slot)
    {
        if (cachedSlot == slot)
        {
            return cachedOffset;
        }
        int remaining = slot;
        int pageIndex = 0;
        int position = startSlot;
        LabelBinding2 page = GetPage(false, pageIndex, ModeWindow);
        while (remaining > 0)
        {
            position++;
            if (position >= page.GetLayout().GetSlots().GetCount())
            {
                position = 0;
                pageIndex++;
                page = GetPage(false, pageIndex, ModeWindow);
            }
            remaining--;
        }
        cachedSlot = slot;
        cachedOffset = page.GetLayout().GetPlacement().GetOffset();
        return cachedOffset;
    }

    /// <summary>
    /// Subtracts whole pages' slot counts from startSlot + slot and returns {position, page slot
    /// count}. Example: startSlot 2, slot 5 and pages of 4 and 6 slots give {3, 6}.
    /// </summary>
    private int[] Locate(int slot)
    {
        int count = 0;
        int position = startSlot + slot;
        int pageIndex = -1;
        do
        {
            position -= count;
            pageIndex++;
            count = GetPage(false, pageIndex, ModeWindow).GetLayout().GetSlots().GetCount();
        }
        while (position >= count);
        return new int[2] { position, count };
    }

    public int MeasureSlack(int slot)
    {
        int count = 0;
        int position = startSlot + slot;
        int pageIndex = -1;
        LabelBinding2 page;
        do
        {
            position -= count;
            pageIndex++;
            page = GetPage(false, pageIndex, ModeWindow);
            count = page.GetLayout().GetSlots().GetCount();
        }
        while (position >= count);
        // Only the last slot on a page has slack. The slack is that page's placement position
        // minus the following page's position, and the following page is created if needed.
        if (position + 1 < count)
        {
            return 0;
        }
        LabelBinding2 next = GetPage(false, pageIndex + 1, ModeWindow);
        return page.GetLayout().GetPlacement().GetPosition() - next.GetLayout().GetPlacement().GetPosition();
    }

    internal bool IsLastSlot(int slot)
    {
        int[] array = Locate(slot);
        return array[0] == array[1] - 1;
    }

    /// <summary>
    /// Returns the slot number where the window page containing slot begins, or 0 on window page 0.
    /// Example: with startSlot 2 on a 4-slot page, slots 2 and 3 both return 2.
    /// </summary>
    public int FindPageIndex(int slot)
    {
        int result = 0;
        int index = 0;
        int pageIndex = 0;
        int position = startSlot;
        LabelBinding2 page = GetPage(false, pageIndex, ModeWindow);
        for (; index <= slot; index++)
        {
            if (position >= page.GetLayout().GetSlots().GetCount())
            {
                position = 0;
                pageIndex++;
                page = GetPage(false, pageIndex, ModeWindow);
                result = index;
            }
            position++;
        }
        return result;
    }

    public LabelBinding2 GetPage(bool draft, int page, int mode)
    {
        if (mode == ModeDirect)
        {
            return GetPage(draft, page);
        }
        if (mode == ModeWindow)
        {
            int num = startOffset + page;
            num += firstPage - 1;
            return GetPage(draft, num);
        }
        // Any other mode throws, with the mode value appended to the message.
        throw new InvalidOperationException(StringDecoder2.GetString(1579533817) + mode);
    }

    internal LabelBinding2 GetPage(bool draft, int page)
    {
        // Pinning applies only when a pin is set and this is exactly that page.
        bool pinned = pinnedPage >= 0 && page == pinnedPage;
        int index = page - firstPage;
        // Creates pages in order up to the requested one so indexes stay contiguous. Only the
        // requested page can be created pinned.
        while (index >= pages.Count)
        {
            CreatePage(firstPage + pages.Count, draft, pinned && pages.Count == index, compact);
        }
        LabelBinding2 binding = pages[index];
        bool rebuild = false;
        if (binding.GetLayout().IsDraft() != draft)
        {
            rebuild = true;
        }
        // Rebuilds when the pinned page is not yet recorded at this index, or when an unpinned
        // page is fetched while a pinned index is still recorded. pinnedIndex is updated to match.
        if ((pinned && pinnedIndex != index) || (!pinned && pinnedIndex >= 0))
        {
            rebuild = true;
            pinnedIndex = (pinned ? index : (-1));
        }
        if (rebuild)
        {
            // Cuts the list back to index, so the rebuilt page is appended at that same index and
            // all later pages are dropped.
            TruncateFrom(index);
            binding = CreatePage(page, draft, pinned, compact);
        }
        return binding;
    }

    /// <summary>
    /// Removes from the end, releasing one declaration layout per removed page.
    /// </summary>
    private void TruncateFrom(int index)
    {
        while (index < pages.Count)
        {
            pages.RemoveAt(pages.Count - 1);
            declaration.ReleaseLayout();
        }
    }

    private LabelBinding2 CreatePage(int page, bool draft, bool pinned, bool compactLayout)
    {
        string name = declaration.GetPageName(page);
        bool isFirst = firstPage == page;
        GlyphTable2 layout = declaration.CreateLayout(page, isFirst, pinned, draft);
        LabelBinding2 binding = new LabelBinding2(layout, page, name, draft, compactLayout);
        // Every created or rebuilt layout gets a fresh id from the loader.
        binding.GetLayout().SetId(idSource.NextId());
        binding.GetLayout().SetLabels(layout.GetLabels());
        binding.GetLayout().SetDeclaration(declaration);
        pages.Add(binding);
        return binding;
    }
}
