/*
 * Holds the result list that a plugin fills; its internal constructor means only library code
 * creates containers.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class ResultContainer
    {
        private List<IOperationResult> results = new List<IOperationResult>();
        internal ResultContainer()
        {
        }
        public List<IOperationResult> ResultCollection { get { return results; } }
    }
}
