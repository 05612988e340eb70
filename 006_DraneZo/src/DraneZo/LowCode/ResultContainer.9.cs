using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Contains the result of the LowCodeApi processing method
    /// </summary>
    public class ResultContainer
    {
        readonly List<IOperationResult> _result;

        /// <summary>
        /// Internal, so only the plugins create containers. Each one starts empty, and results are
        /// appended in processing order.
        /// </summary>
        internal ResultContainer()
        {
            _result = new List<IOperationResult>();
        }

        /// <summary>
        /// List of result instances
        /// </summary>
        public List<IOperationResult> ResultCollection
        {
            get { return _result; }
        }
    }
}
