using System;
using System.Collections.Generic;

/// <summary>
/// Builds a list of entries of which at most one is active
/// </summary>
internal sealed partial class DropDownBuilder
{
    private readonly List<Entry> entries;
    private int activeIndex;
    private string title;
    private bool flagged;
    private byte level;

    /// <summary>
    /// Starts with no active entry (-1) and visibility level 1, which ToNode leaves out of the
    /// markup.
    /// </summary>
    public DropDownBuilder()
    {
        entries = new List<Entry>();
        activeIndex = -1;
        SetLevel(1);
    }

    public DropDownBuilder(String title)
        : this()
    {
        // A blank title is ignored, so Title() stays null rather than throwing as SetTitle would.
        if (!StringHelpers.IsBlank(title))
        {
            this.title = title;
        }
    }

    /// <summary>
    /// Updates the active index according to the state of the given entry
    /// </summary>
    /// <param name="tab">The entry to check</param>
    private void UpdateActive(Entry tab)
    {
        if (tab == null)
        {
            throw new InvalidOperationException("Cannot switch to a null tab");
        }

        // Reference comparison: the entry must have been created by this builder.
        if (this != tab.GetOwner())
        {
            throw new InvalidOperationException("Cannot switch to a tab from a different tab collection");
        }

        int indexOfFoundTab = entries.IndexOf(tab);
        if (indexOfFoundTab < 0)
        {
            throw new InvalidOperationException("Cannot switch to a tab that is not in the tab collection");
        }

        // An entry that turns active takes over the slot, and the previous active entry is
        // cleared.
        if (tab.IsActive())
        {
            if (activeIndex == indexOfFoundTab)
            {
                return;
            }

            if (activeIndex >= 0)
            {
                entries[activeIndex].isActive = false;
            }

            activeIndex = indexOfFoundTab;
        }
        else
        {
            if (activeIndex == indexOfFoundTab)
            {
                activeIndex = -1;
            }
        }
    }

    /// <summary>
    /// Inserts a new entry at the beginning
    /// </summary>
    /// <param name="isTabSelected">Is this entry active?</param>
    /// <param name="isTabLeaf">Is this entry a leaf?</param>
    /// <param name="nameId">The name of the new entry, can be null</param>
    /// <param name="styleClass">The style class, can be null</param>
    /// <returns>Returns the new entry</returns>
    public Entry InsertEntry(bool isTabSelected, bool isTabLeaf, String nameId, String styleClass)
    {
        Entry newTab = new Entry(this, isTabSelected, isTabLeaf, nameId, styleClass);
        // Both branches end with the new entry at index 0.
        if (entries.Count == 0)
        {
            entries.Add(newTab);
        }
        else
        {
            entries.Insert(0, newTab);
        }

        // Every existing entry moved up by one, so the stored index must follow. For example, an
        // active entry at 2 is now at 3.
        if (activeIndex >= 0)
        {
            activeIndex++;
        }

        // This must run after the shift above, so that the entry cleared is the one that was
        // previously active.
        if (isTabSelected)
        {
            if (activeIndex >= 0)
            {
                entries[activeIndex].isActive = false;
            }

            activeIndex = 0;
        }

        return newTab;
    }

    /// <summary>
    /// Adds a new entry at the end
    /// </summary>
    /// <param name="isTabSelected">Is this entry active?</param>
    /// <param name="isTabLeaf">Is this entry a leaf?</param>
    /// <param name="nameId">The name of the new entry, can be null</param>
    /// <param name="styleClass">The style class, can be null</param>
    /// <returns>Returns the new entry</returns>
    public Entry AddEntry(bool isTabSelected, bool isTabLeaf, String nameId, String styleClass)
    {
        // An unselected entry leaves the current active entry untouched.
        Entry newTab = new Entry(this, isTabSelected, isTabLeaf, nameId, styleClass);
        entries.Add(newTab);
        if (isTabSelected)
        {
            if (activeIndex >= 0)
            {
                entries[activeIndex].isActive = false;
            }

            activeIndex = entries.Count - 1;
        }

        return newTab;
    }

    /// <summary>
    /// Gets the currently active entry. Can be null if no entry is active
    /// </summary>
    /// <returns>Returns the currently active entry</returns>
    public Entry CurrentEntry()
    {
        if (activeIndex < 0)
        {
            return null;
        }

        Entry tab = entries[activeIndex];
        // activeIndex and the entry's own flag must agree. A mismatch means the entry's flag was
        // changed without UpdateActive.
        if (!tab.IsActive())
        {
            throw new InvalidOperationException(string.Format("Tab with index {0} is set as selected tab but not flagged as 'selected' itself", activeIndex));
        }

        return tab;
    }

    /// <summary>
    /// Gets whether the list is marked to be shown in the menu
    /// </summary>
    /// <returns>Returns the flag</returns>
    public bool Flagged()
    {
        return flagged;
    }

    /// <summary>
    /// Sets whether the list is marked to be shown in the menu
    /// </summary>
    /// <param name="value">The flag</param>
    public void SetFlagged(bool value)
    {
        flagged = value;
    }

    /// <summary>
    /// Gets if this list has no entries
    /// </summary>
    /// <returns>Returns the check</returns>
    public bool IsEmpty()
    {
        return (entries.Count == 0);
    }

    /// <summary>
    /// Gets the amount of entries
    /// </summary>
    /// <returns>Returns the amount of entries</returns>
    public int Count()
    {
        return entries.Count;
    }

    /// <summary>
    /// Gets an entry by its index
    /// </summary>
    /// <value>The specified entry</value>
    public Entry this[int index]
    {
        get
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", index, "Cannot index a negative tab index");
            }
            if (index >= entries.Count)
            {
                throw new ArgumentOutOfRangeException("index", index, "Cannot index a tab beyond the tabs of the collection");
            }

            return entries[index];
        }
    }

    /// <summary>
    /// Gets the visibility state
    /// </summary>
    /// <returns>The state</returns>
    public byte Level()
    {
        return level;
    }

    /// <summary>
    /// Sets the visibility state
    /// </summary>
    /// <param name="value">The state</param>
    public void SetLevel(byte value)
    {
        level = value;
    }

    /// <summary>
    /// Gets the title. Can be null
    /// </summary>
    /// <returns>The title</returns>
    public string Title()
    {
        return title;
    }

    /// <summary>
    /// Sets the title, may not be blank
    /// </summary>
    /// <param name="value">The title</param>
    public void SetTitle(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            throw new ArgumentException("Tab title may not be null or the emply string", "value");
        }

        title = value;
    }

    /// <summary>
    /// Converts the content of this list to a markup element
    /// </summary>
    /// <returns>Returns the element</returns>
    public SelectElement ToNode()
    {
        SelectElement element = new SelectElement();
        if (title != null)
        {
            element.GetAttributes().Add(new CssDeclaration3("title", title));
        }
        // Level 1 is the default and produces no attribute. For example, level 12 gives "12".
        if (Level() > 1)
        {
            element.GetAttributes().Add(new CssDeclaration3("visibility", Level().ToString("###0")));
        }
        if (flagged)
        {
            element.GetAttributes().Add(new ListStyleName("show-in-menu", true));
        }

        // Each entry is prepended in list order, so their placement depends on PrependElement.
        foreach (Entry tab in entries)
        {
            element.PrependElement<EmptyElement>(tab.ToElement());
        }
        return element;
    }

    /// <summary>
    /// Represents a single entry
    /// </summary>
    internal sealed partial class Entry
    {
        /// <summary>
        /// Owning list
        /// </summary>
        private readonly DropDownBuilder tabCollection;

        /// <summary>
        /// Is this entry active?
        /// </summary>
        internal bool isActive;

        /// <summary>
        /// Is this entry a leaf?
        /// </summary>
        private bool isLeaf;

        /// <summary>
        /// The name of this entry
        /// </summary>
        private string nameId;

        /// <summary>
        /// The styles of this entry
        /// </summary>
        private string styleClass;

        /// <summary>
        /// Creates a new empty entry
        /// </summary>
        /// <param name="correspondingCollection">The corresponding list</param>
        internal Entry(DropDownBuilder correspondingCollection)
        {
            // Every entry must have an owner, because UpdateActive checks it by reference.
            if (correspondingCollection == null)
            {
                throw new ArgumentNullException("correspondingCollection", "A tab cannot exist outside of a collection");
            }

            tabCollection = correspondingCollection;
        }

        /// <summary>
        /// Creates a new entry in a list
        /// </summary>
        /// <param name="correspondingCollection">The corresponding list</param>
        /// <param name="isTabSelected">Is this entry active?</param>
        /// <param name="isTabLeaf">Is this entry a leaf?</param>
        /// <param name="nameId">The name of this entry, can be null</param>
        /// <param name="styleClass">The style class, can be null</param>
        internal Entry(DropDownBuilder correspondingCollection, bool isTabSelected, bool isTabLeaf, String nameId, String styleClass)
            : this(correspondingCollection)
        {
            // The flag is set directly here. The owning builder adjusts its active index in
            // InsertEntry/AddEntry.
            isActive = isTabSelected;
            SetLeaf(isTabLeaf);
            SetNameId(nameId);
            SetStyleClass(styleClass);
        }
    }
}
