using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Container for operation result objects
    /// </summary>
    public class ResultContainer
    {
        /// <summary>
        /// Only the plugins create this container, and the collection is never null.
        /// </summary>
        internal ResultContainer()
        {
            ResultCollection = new List<IOperationResult>();
        }
        public List<IOperationResult> ResultCollection { get; }
    }
}
