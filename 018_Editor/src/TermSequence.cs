/*
 * Holds a selector as an ordered chain of terms joined by combinators, with one separator between
 * each pair of neighboring terms. Terms and separators are added together through Append, and
 * ToString, GetSpecifier and AreEqual all read the two lists in step.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TermSequence : IEnumerable<ValueList2>, System.Collections.IEnumerable, ISelector, IEquatable<ISelector>
{
    private readonly NonEmptyList<ValueList2> terms;
    /// <summary>
    /// Append keeps this list one shorter than the term list: separator j sits between term j and
    /// term j + 1.
    /// </summary>
    private readonly List<Combinator> separators = new List<Combinator>();

    public TermSequence(ValueList2 first)
    {
        terms = new NonEmptyList<ValueList2>(first);
    }

    /// <summary>
    /// Sums the terms' specifiers with the PackedBytes + operator, starting from the default value.
    /// </summary>
    public PackedBytes GetSpecifier()
    {
        PackedBytes result = default(PackedBytes);
        for (int i = terms.GetCount(), index = 0; index < i; index++)
        {
            result += terms[index].GetSpecifier();
        }
        return result;
    }

    public int Count()
    {
        return terms.GetCount();
    }

    public ValueList2 First()
    {
        return terms.GetFirst();
    }

    public ValueList2 Last()
    {
        return terms.GetLast();
    }

    public ValueList2 this[int index]
    {
        get
        {
            return terms[index];
        }
    }

    public Combinator GetSeparator(int index)
    {
        return separators[index];
    }

    public IEnumerator<ValueList2> GetEnumerator()
    {
        return terms.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void Append(Combinator separator, ValueList2 term)
    {
        // The invariant is checked before anything changes, so a sequence whose lists are out of
        // step refuses further appends.
        ThrowOnInvalidState();
        if (term == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069114105));
        }
        separators.Add(separator);
        terms.Append(term);
    }

    public override string ToString()
    {
        ThrowOnInvalidState();
        StringBuilder sb = StringBuilderPool.Acquire();
        sb.Append(terms[0].ToString());
        // Writes term 0, then for each later term its preceding separator's symbol followed by the
        // term. Terms t0, t1, t2 with separators s0, s1 give t0 s0 t1 s1 t2, with no spaces added.
        for (int i = 1, j = 0; i < terms.GetCount() && j < separators.Count; i++, j++)
        {
            sb.Append(separators[j].ToSymbol());
            sb.Append(terms[i]);
        }
        return StringBuilderPool.Release(sb);
    }

    /// <summary>
    /// The first test accepts the state right after construction. The second accepts any lengths
    /// that keep one fewer separator than terms. Anything else throws.
    /// </summary>
    private void ThrowOnInvalidState()
    {
        if (terms.GetCount() == 1 && CollectionHelpers.IsEmpty(separators))
        {
            return;
        }

        if (separators != null && terms.GetCount() == separators.Count + 1)
        {
            return;
        }

        throw new InvalidOperationException(StringResolver.bsm(-1069114084));
    }

    public bool Equals(ISelector other)
    {
        return new StyleValueComparer().Equals(this, other);
    }

    /// <summary>
    /// Order matters: the same terms joined by the same separators in a different order compare
    /// unequal. Lengths are checked first, so the pairwise loops never index past the end of either
    /// list.
    /// </summary>
    internal static bool AreEqual(TermSequence left, TermSequence right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left == null || right == null)
        {
            return false;
        }

        if (left.terms.GetCount() != right.terms.GetCount())
        {
            return false;
        }

        if (left.separators.Count != right.separators.Count)
        {
            return false;
        }

        for (var i = 0; i < left.terms.GetCount(); i++)
        {
            ValueList2 fromSource = left.terms[i];
            ValueList2 fromTarget = right.terms[i];
            if (!ValueList2.AreEqual(fromSource, fromTarget))
            {
                return false;
            }
        }

        for (int i = 0; i < left.separators.Count; i++)
        {
            Combinator fromSource = left.separators[i];
            Combinator fromTarget = right.separators[i];
            if (!fromSource.Equals(fromTarget))
            {
                return false;
            }
        }
        return true;
    }
}
