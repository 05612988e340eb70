/*
 * Holds the results of one plugin run; ResultCollection returns the list itself, so plugins add
 * their results to it directly.
 */
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class ResultContainer
    {
        private List<IOperationResult> innerCollection;

        internal ResultContainer()
        {
            innerCollection = new List<IOperationResult>();
        }

        public List<IOperationResult> ResultCollection => innerCollection;
    }
}
