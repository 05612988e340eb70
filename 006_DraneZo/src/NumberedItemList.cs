/*
 * Keeps numbered ssv entries and turns positional or name-based requests into entry numbers. Add
 * gives each new entry the next number above the current maximum. GetOrCreate and GetOrCreateAt
 * find an entry by number or return a new one that is not stored in the list. ResolveIndex
 * combines these lookups with GetLastNumber to answer a jdv request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class NumberedItemList : IEnumerable<ssv>, IEnumerable
{
    private List<ssv> items = new List<ssv>();

    internal int Count() => this.items.Count;

    public ssv Add(bool open, string[] names)
    {
        // The new number is the current maximum plus one, or 1 when the list is empty, so numbers
        // never repeat even if there are gaps: numbers 1, 2 and 5 give 6.
        int num = 1;
        if (this.items.Count > 0)
          num = this.items.Max<ssv>((Func<ssv, int>) (item => item.eydn())) + 1;
        ssv ssv = new ssv(num, open);
        ssv.eydt(names);
        this.items.Add(ssv);
        return ssv;
    }

    public ssv GetOrCreate(int number)
    {
        // A fresh ssv(number, true) is returned when no entry matches, but it is not added to
        // items.
        return this.items.FirstOrDefault<ssv>((Func<ssv, bool>) (item => item.eydn() == number)) ?? new ssv(number, true);
    }

    public ssv GetOrCreateAt(int position, int lastNumber)
    {
        int number;
        if (position > 0)
            number = position;
        else if (position < 0)
        {
            // A negative position counts back from lastNumber: -1 gives lastNumber, and -3 with
            // lastNumber 10 gives 10 - 3 + 1 = 8. A result below 1 gives null, and position 0
            // throws.
            number = position == -1 ? lastNumber : lastNumber + position + 1;
            if (number < 1)
                return (ssv) null;
        }
        else
            throw new ArgumentException(StringTable5.Lookup(-845093939));
        return this.items.FirstOrDefault<ssv>((Func<ssv, bool>) (item => item.eydn() == number)) ?? new ssv(number, true);
    }

    public ComparableValue ResolveIndex(jdv request, ComparableValue offset, bool suffixed)
    {
        ComparableValue result = ComparableValue.bcln;
        // When chah() is true, the request ends at once with the initial bcln value.
        if (request.chah())
            return result;
        if (request.chaf().Count > 0)
        {
            int num1 = 0;
            int num2 = offset.bcmq();
            foreach (string name in request.chaf())
            {
                List<ssv> source = this.items;
                // If chad() is bclz() or not positive, the first match is wanted, counted only
                // among items after the first offset.bcmq() entries. A positive chad() asks for
                // that occurrence among all items.
                if (request.chad().bclz() || request.chad() <= (ComparableValue) 0)
                {
                    num1 = 1;
                    source = this.items.Skip<ssv>(num2).ToList<ssv>();
                }
                else if (request.chad() > (ComparableValue) 0)
                    num1 = request.chad().bcmq();
                // An item matches when its eydr() names contain the name itself or the name with
                // one of two suffixes, chosen by suffixed.
                List<ssv> list = source.Where<ssv>((Func<ssv, bool>) (item => item.eydr().Contains<string>(name) || ((IEnumerable<string>) item.eydr()).Contains<string>(name + (suffixed ? StringTable5.Lookup(-845094091) : StringTable5.Lookup(-845094088))))).ToList<ssv>();
                // The first name with enough matches returns at once with the number of its
                // num1-th match.
                if (list.Count >= num1)
                    return (ComparableValue) list[num1 - 1].eydn();
                if (!request.chad().bclz() && request.chad() > (ComparableValue) 0)
                    result = (ComparableValue) ((source.LastOrDefault<ssv>()?.eydn() ?? 0) + (num1 - list.Count));
            }
            if (!result.bclz())
                return result;
            if (num2 == 0)
                ++num2;
            // When no name produced a result, the answer is one or more past the last number:
            // offset 0 is treated as 1.
            return (ComparableValue) (this.GetLastNumber() + num2);
        }
        if (!request.chad().bclz())
        {
            result = request.chad();
            // Without names, chad() is used as a position, so chad() of 0 throws ArgumentException
            // there. A position that resolves below 1 returns the raw chad() value.
            ssv ssv = this.GetOrCreateAt(result.bcmq(), this.GetLastNumber());
            return ssv != null ? (ComparableValue) ssv.eydn() : result;
        }
        return result;
    }

    /// <summary>
    /// Takes the last entry whose eydp() is false and returns its number; an empty list, or no such
    /// entry, gives 1.
    /// </summary>
    internal int GetLastNumber() => this.Count() == 0 ? 1 : this.LastOrDefault<ssv>((Func<ssv, bool>) (item => !item.eydp()))?.eydn() ?? 1;

    internal int GetFirstNumber() => this.Count() == 0 ? 1 : this.FirstOrDefault<ssv>((Func<ssv, bool>) (item => !item.eydp()))?.eydn() ?? 1;

    public IEnumerator<ssv> GetEnumerator() => (IEnumerator<ssv>) this.items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.GetEnumerator();
}
