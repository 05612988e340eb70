using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Base container that contains the result data after operation.
    /// </summary>
    public class ResultContainer
    {
        internal ResultContainer()
        {
            // Starts empty; operations append results in the order they produce them, so an empty
            // collection means nothing was produced.
            ResultCollection = new List<IOperationResult>();
        }

        /// <summary>
        /// Wrapper which contains type of result e.g.
        /// <list type="bullet">
        /// <item>
        /// <description>Stream</description>
        /// </item>
        /// <item>
        /// <description>Path to file</description>
        /// </item>
        /// </list>
        /// and result data
        /// </summary>
        public List<IOperationResult> ResultCollection { get; }
    }
}
