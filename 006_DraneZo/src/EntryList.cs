/*
 * Ordered list of NameFilter4 entries, each identified by the number GetLimit returns and carrying
 * names. Appended entries get the highest number plus one; prepended ones get one less than the
 * first entry's number. Lookups go by number or by a signed ordinal counting back from a row's
 * end, and return a new, unlisted entry when nothing matches. ResolveTarget turns a StyleSet's
 * names or kind into an entry number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class EntryList : IEnumerable<NameFilter4>, IEnumerable
{
    public EntryList()
    {
        _columns = new List<NameFilter4>();
    }

    internal int GetCount()
    {
        return _columns.Count;
    }

    public NameFilter4 AddEntry(bool isHeading, params string[] stylesName)
    {
        int num = 1;
        if (_columns.Count > 0)
        {
            // Uses the maximum, not the count, so entries numbered 1, 2 and 5 give 6.
            num = (from info in _columns
                   select info.GetLimit()).Max() + 1;
        }

        NameFilter4 info2 = new NameFilter4(num, isHeading);
        info2.AddNames(stylesName);
        _columns.Add(info2);
        return info2;
    }

    public NameFilter4 PrependEntry(params string[] stylesName)
    {
        // Needs at least one entry: on an empty list FirstOrDefault yields null and GetLimit
        // throws NullReferenceException.
        int num = _columns.FirstOrDefault().GetLimit();
        int columnNo = num;
        columnNo--;
        // Zero is skipped, so a first entry of 1 yields -1, and -1 yields -2.
        if (columnNo == 0)
        {
            columnNo = -1;
        }

        NameFilter4 info = new NameFilter4(columnNo, true);
        info.AddNames(stylesName);
        _columns.Insert(0, info);
        return info;
    }

    public NameFilter4 FindById(int index)
    {
        NameFilter4 info = (from c in _columns
                            where c.GetLimit() == index
                            select c).FirstOrDefault<NameFilter4>();
        if (info != null)
        {
            return info;
        }

        // The fallback entry is created but not added to the list.
        return new NameFilter4(index, true);
    }

    public NameFilter4 FindByOrdinal(int index, int columnsCountOfRow)
    {
        int columnNo;
        if (index > 0)
        {
            columnNo = index;
        }
        else
        {
            if (index >= 0)
            {
                throw new ArgumentException(StringDecoder2.GetString(1580288492));
            }

            // With 5 columns in the row, -1 gives 5, -2 gives 4, and -6 gives 0, which returns
            // null.
            if (index == -1)
                columnNo = columnsCountOfRow;
            else
                columnNo = columnsCountOfRow + index + 1;
            if (columnNo < 1)
                return null;
        }
        NameFilter4 info = (from c in _columns
                            where c.GetLimit() == columnNo
                            select c).FirstOrDefault<NameFilter4>();
        if (info != null)
        {
            return info;
        }

        return new NameFilter4(columnNo, true);
    }

    public CssValue ResolveTarget(StyleSet para, CssValue start, bool caseSensetive)
    {
        CssValue left = CssValue.Inherit;
        if (para.GetIsLocked())
        {
            return left;
        }

        if (para.GetNames().Count > 0)
        {
            int num = 0;
            int n = start.GetIntValue();
            foreach (string str in para.GetNames())
            {
                string searchStyle = str;
                List<NameFilter4> list = _columns;
                // With no positive kind the first match counts, searched only among entries after
                // the first n; a positive kind k asks for the k-th match over all entries.
                if (para.GetKind().IsInherit() || para.GetKind() <= (CssValue)0)
                {
                    num = 1;
                    list = _columns.Skip<NameFilter4>(n).ToList<NameFilter4>();
                }
                else
                {
                    if (para.GetKind() > (CssValue)0)
                    {
                        num = para.GetKind().GetIntValue();
                    }
                }
                // A name also matches an entry that holds it followed by one of two suffixes
                // chosen by caseSensetive.
                List<NameFilter4> list2 = (from column in list
                                           where ((IEnumerable<string>)column.GetNames()).Contains(searchStyle) ||
                                                 ((IEnumerable<string>)column.GetNames()).Contains(searchStyle +
                                                     (caseSensetive ? StringDecoder2.GetString(1580288452) : StringDecoder2.GetString(1580288475)))
                                           select column).ToList<NameFilter4>();
                if (list2.Count >= num)
                {
                    return (CssValue)list2[num - 1].GetLimit();
                }

                // On a shortfall the result is extrapolated past the list's last number: kind 3,
                // one match and last number 7 give 7 + 2 = 9; a later name overwrites this.
                if (!para.GetKind().IsInherit() &&
                    para.GetKind() > (CssValue)0)
                    left = (CssValue)((list.Count > 0 ? list.Last<NameFilter4>().GetLimit() : 0) + (num - list2.Count));
            }
            // With no extrapolated value, a start of 0 is treated as 1 and added to
            // GetLastEnabledValue.
            if (left.IsInherit())
            {
                if (n == 0)
                    n++;
                return (CssValue)(GetLastEnabledValue() + n);
            }

            return left;
        }
        else
        {
            if (!para.GetKind().IsInherit())
            {
                left = para.GetKind();
                // Treats the kind as an ordinal against GetLastEnabledValue columns; a kind of 0
                // makes FindByOrdinal throw ArgumentException.
                var cell = FindByOrdinal(left.GetIntValue(), GetLastEnabledValue());
                if (cell != null)
                {
                    return (CssValue)cell.GetLimit();
                }

                return left;
            }

            return left;
        }
    }

    internal int GetLastEnabledValue()
    {
        if (GetCount() == 0)
        {
            return 1;
        }

        // Despite the method's name, this picks the last entry whose GetEnabled is false; with
        // none the result is 1.
        var info = _columns.LastOrDefault(cell => !cell.GetEnabled());
        if (info != null)
        {
            return info.GetLimit();
        }

        return 1;
    }

    internal int GetFirstEnabledValue()
    {
        if (GetCount() == 0)
        {
            return 1;
        }

        // Same rule from the front: the first entry with GetEnabled false, else 1.
        NameFilter4 info = (from cell in this
                            where !cell.GetEnabled()
                            select cell).FirstOrDefault<NameFilter4>();
        if (info != null)
        {
            return info.GetLimit();
        }

        return 1;
    }

    public IEnumerator<NameFilter4> GetEnumerator()
    {
        return _columns.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private List<NameFilter4> _columns;
}
