/*
 * Holds the results an operation appends; callers add to and read the same list through
 * ResultCollection, in the order the results were produced.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <exclude />
    public class ResultContainer
    {
        private System.Collections.Generic.List<IOperationResult> resultCollection;

        internal ResultContainer()
        {
            resultCollection = new System.Collections.Generic.List<IOperationResult>();
        }

        /// <summary>
        /// Gets collection of conversion results.
        /// </summary>
        public List<IOperationResult> ResultCollection => resultCollection;
    }
}
