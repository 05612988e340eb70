/*
 * Keeps a URL's query as an ordered list of name/value pairs in which names may repeat. It can be
 * built from an OrderedDictionary, from two-item lists, or from a query string parsed by
 * QueryStringParser. Lookups compare names ordinally and case-sensitively. Append, Remove, Set and
 * Sort each re-encode the whole list with FormUrlEncoder into the owner's query. The owner must
 * therefore be assigned before any of them runs, or they throw NullReferenceException; the
 * constructors never touch it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

internal sealed class QueryParameters : ObservableModel, UrlSearchParams, IEnumerable<string[]>
{
    internal Url owner;
    internal List<Tuple<string, string>> entries = new List<Tuple<string, string>>();

    public QueryParameters(OrderedDictionary list)
    {
        foreach (DictionaryEntry entry in list)
        {
            this.entries.Add(new Tuple<string, string>((string)entry.Key, (string)entry.Value));
        }
    }

    /// <summary>
    /// Each inner list must hold exactly two items, name then value; any other count goes to
    /// ThrowNotFoundError.
    /// </summary>
    public QueryParameters(List<List<string>> list)
    {
        List<string> parameter;
        foreach (List<string> entry in list)
        {
            parameter = entry;
            if (parameter.Count != 2)
            {
                ThrowHelper.ThrowNotFoundError(StringDecoder2.GetString(1580254897), Array.Empty<object>());
            }
            this.entries.Add(new Tuple<string, string>(parameter[0], parameter[1]));
        }
    }

    public QueryParameters(string queryPart)
    {
        // Only one leading '?' is dropped, so "?a=1" is parsed as "a=1".
        if (!String.IsNullOrEmpty(queryPart))
            {
                if (queryPart[0] == '?')
                    {
                        queryPart = queryPart.Remove(0, 1);
                    }
            }
        entries = new QueryStringParser().ParsePairs(queryPart);
    }

    public void Append(string name, string value)
    {
        entries.Add(new Tuple<string, string>(name, value));
        UpdateOwner();
    }

    public void Remove(string name)
    {
        for (int i = 0; i < this.entries.Count; i++)
        {
            if (String.Equals(entries[i].Item1, name))
            {
                entries.RemoveAt(i);
                // Stepping back re-checks this index, because RemoveAt shifts the next pair into
                // it.
                i--;
            }
        }
        UpdateOwner();
    }

    public string Get(string name)
    {
        Tuple<string, string> param;
        foreach (Tuple<string, string> tuple in this.entries)
        {
            param = tuple;
            if (!String.Equals(param.Item1, name))
            {
                continue;
            }
            string text = param.Item2;
            return text;
        }
        // Only the first pair with the name counts; null means no pair has that name.
        return null;
    }

    public IList<string> GetAll(string name)
    {
        Tuple<string, string> param;
        var list = new List<string>();
        foreach (Tuple<string, string> tuple in this.entries)
        {
            param = tuple;
            if (!String.Equals(param.Item1, name))
            {
                continue;
            }
            list.Add(param.Item2);
        }
        // The result is a new array, so changes to the pairs do not reach it, and as a fixed-size
        // IList it throws NotSupportedException on Add.
        return list.ToArray();
    }

    public bool Has(string name)
    {
        foreach (Tuple<string, string> tuple in this.entries)
        {
            if (String.Equals(tuple.Item1, name))
            {
                bool flag = true;
                return flag;
            }
        }
        return false;
    }

    /// <summary>
    /// The first pair with the name keeps its place and takes the new value, later pairs with that
    /// name are removed, and if none exists the pair is appended. Example: a=1&amp;b=2&amp;a=3 with
    /// Set("a","9") becomes a=9&amp;b=2.
    /// </summary>
    public void Set(string name, string value)
    {
        bool flag = false;
        for (int i = 0; i < this.entries.Count; i++)
        {
            if (String.Equals(entries[i].Item1, name))
            {
                if (flag)
                {
                    this.entries.RemoveAt(i);
                    i--;
                }
                else
                {
                    this.entries[i] = Tuple.Create<string, string>(entries[i].Item1, value);
                    flag = true;
                }
            }
        }
        if (!flag)
        {
            this.entries.Add(new Tuple<string, string>(name, value));
        }
        UpdateOwner();
    }

    /// <summary>
    /// Names are compared by the default string comparer, which is culture-sensitive, unlike the
    /// ordinal matching used by Get and Set.
    /// </summary>
    public void Sort()
    {
        // Pairs are ordered by name only, with a stable sort, so pairs with equal names keep
        // their insertion order.
        this.entries = this.entries.OrderBy(t => t.Item1).ToList();
        UpdateOwner();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        IEnumerator<string[]> enumerator = GetEnumerator();
        return enumerator;
    }

    public IEnumerator<string[]> GetEnumerator()
    {
        var query = new PairEnumerator(this);
        return query;
    }

    public override string ToString()
    {
        var str = new FormUrlEncoder().Encode(entries);
        return str;
    }

    private void UpdateOwner()
    {
        this.owner.Components.Query = new FormUrlEncoder().Encode(entries);
    }
}
