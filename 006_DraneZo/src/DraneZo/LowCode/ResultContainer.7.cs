using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Container returned by Process operation. It contains any results of the operation.
    /// </summary>
    public class ResultContainer
    {
        private readonly List<IOperationResult> _operationResults;

        /// <summary>
        /// Only plugins create containers. Results are appended in processing order, one per
        /// output.
        /// </summary>
        internal ResultContainer()
        {
            _operationResults = new List<IOperationResult>();
        }
        /// <summary>
        /// Gets the collection of the results.
        /// </summary>
        public List<IOperationResult> ResultCollection { get => _operationResults; }
    }
}
