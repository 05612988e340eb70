/*
 * Enumerates an OperatorCollection through its one-based indexer. position starts at -1, and
 * MoveNext advances it and succeeds while it is below Count. Current reads collection[position +
 * 1], so position 0 yields the first operator. Before the first MoveNext, or after Reset, Current
 * returns null.
 */
using DraneZo.Operators;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo;

public partial class OperatorCollection
{
    private sealed class OperatorEnumerator : IEnumerator<Operator>, IEnumerator, IDisposable
    {
        private OperatorCollection collection;

        private int position = -1;

        public OperatorEnumerator(OperatorCollection collection)
        {
            this.collection = collection;
        }

        public bool MoveNext()
        {
            position++;
            // Count is read again on every call, so adding or removing operators during
            // enumeration changes where it stops.
            return position < collection.Count;
        }

        public void Reset()
        {
            position = -1;
        }

        public Operator Current
        {
            get
            {
                if (position > -1)
                {
                    return collection[position + 1];
                }
                return null;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                if (position > -1)
                {
                    return collection[position + 1];
                }
                return null;
            }
        }

        public void Dispose()
        {
        }
    }
}
