/*
 * Set of names searched by binary search, with four shared instances built from subclasses. Event
 * names are checked by removing a leading "on" and looking up the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract partial class NameList : IEnumerable<string>
{
    private string[] sortedNames;

    protected NameList(string[] names)
    {
        // The array is kept as passed and must already be sorted for the default string comparer,
        // or lookups may miss names.
        sortedNames = names;
    }
    public static readonly NameList NamesA = new jdc();
    public static readonly NameList NamesB = new jcz();
    public static readonly NameList NamesC = new jdb();
    public static readonly NameList NamesD = new jda();
    public bool IsEventName(string ligatureName)
    {
        // "onclick" looks up "click"; "on" alone is too short and returns false.
        if (ligatureName.Length < 3)
            return false;

        if (ligatureName[0] != 'o' || ligatureName[1] != 'n')
            return false;

        return ContainsName(ligatureName.Substring(2));
    }

    public bool ContainsName(string ligatureNameWithoutLeadingNN)
        => Array.BinarySearch(sortedNames, ligatureNameWithoutLeadingNN) >= 0;

    public IEnumerator<string> GetEnumerator() => new StringEnumerator(sortedNames);
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
