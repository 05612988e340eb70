/*
 * Buffers PCL operators so a sequence can be built first and written later, in the order added;
 * Clear empties the buffer for reuse without writing anything.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclOperatorList
    {
        private List<PclOperator> mPclOperators;

        internal PclOperatorList()
        {
            mPclOperators = new List<PclOperator>();
        }

        internal void Add(PclOperator pclOperator)
        {
            mPclOperators.Add(pclOperator);
        }

        internal void Clear()
        {
            mPclOperators.Clear();
        }

        internal void Write(PclWriter writer)
        {
            foreach (PclOperator pclOperator in mPclOperators)
            {
                pclOperator.Write(writer);
            }
        }
    }
}
