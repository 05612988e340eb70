/*
 * List of named owners with a shared Empty instance that ignores additions and always reports no
 * items.
 */
using System.Collections.Generic;
using System.Linq;

sealed class ValueItemList : IEnumerable<NamedOwner>, System.Collections.IEnumerable
{
    private readonly bool isEmpty;

    public ValueItemList() : this(false)
    {
    }

    private readonly List<NamedOwner> values = new List<NamedOwner>();


    private ValueItemList(bool isEmpty)
    {
        this.isEmpty = isEmpty;
    }

    /// <summary>
    /// The shared Empty instance is flagged at construction, and every member checks that flag
    /// first.
    /// </summary>
    public static readonly ValueItemList Empty = new ValueItemList(true);


    public bool GetIsEmpty()
    {
        return isEmpty;
    }

    public void Add(NamedOwner value)
    {
        // Adding to Empty is silently ignored, and no null check applies there.
        if (isEmpty)
        { return; }
        if (value == null)
        {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069112014));
        }


        values.Add(value);
    }

    [System.Runtime.CompilerServices.IndexerName("HtmlCssDeclarationValueOrItemByIndex")]
    public NamedOwner this[int index]
    {
        get
        {
            // On Empty, every index gives null. Otherwise an index outside the list throws.
            if (isEmpty)
            { return null; }

            return values[index];
        }
    }

    public IEnumerator<NamedOwner> GetEnumerator()
    {
        if (isEmpty)
        { return Enumerable.Empty<NamedOwner>().GetEnumerator(); }

        return values.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public int Count()
    {
        // Empty reports 0, no matter what was passed to Add.
        if (isEmpty)
        { return 0; }

        return values.Count;
    }
}
