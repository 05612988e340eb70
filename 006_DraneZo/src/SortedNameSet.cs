/*
 * Wraps a string array of names that ContainsName searches with Array.BinarySearch. Each subclass
 * must therefore pass an array sorted under the default string comparer, or lookups can miss. Four
 * shared subclass instances are exposed as static fields, and enumeration walks the stored array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract partial class SortedNameSet : IEnumerable<string>
{
    public static readonly SortedNameSet lossyImages = new AggregateNeededFilters();
    public static readonly SortedNameSet flateOnlyImages = new DataFilterSet();
    public static readonly SortedNameSet Primary = new TrivialFilterSet();
    public static readonly SortedNameSet Secondary = new TrailingFilterSet();
    private string[] filterNameSet;
    protected SortedNameSet(string[] filterNameSet)
    {
        this.filterNameSet = filterNameSet;
    }
    public bool IsEventAttribute(string fullFilterCommand)
    {
        // At least one character must follow the two-letter "on" prefix. For example, "onclick" is
        // looked up as "click", while "on" alone returns false.
        if (fullFilterCommand.Length < 3)
        {
            return false;
        }
        if (fullFilterCommand[0] != 'o' || fullFilterCommand[1] != 'n')
        {
            return false;
        }
        return ContainsName(fullFilterCommand.Substring(2));
    }
    public bool ContainsName(string filterCommand)
    {
        return Array.BinarySearch(filterNameSet, filterCommand) >= 0;
    }
    public IEnumerator<string> GetEnumerator()
    {
        return new StringEnumerator2(filterNameSet);
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
