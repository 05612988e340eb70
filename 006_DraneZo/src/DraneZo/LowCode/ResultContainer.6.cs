using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Возвращает результат выполнения операции
    /// </summary>
    public class ResultContainer
    {
        private List<IOperationResult> results;

        /// <summary>
        /// Internal, so only operations in this assembly create results; callers read the live
        /// list.
        /// </summary>
        internal ResultContainer()
        {
            results = new List<IOperationResult>();
        }
        /// <summary>
        /// Объект содержит список выходных данных
        /// </summary>
        public List<IOperationResult> ResultCollection => results;
    }
}
