/*
 * Chooses which form fields to remove, either by a set of page numbers or by a selector delegate.
 * Each constructor fills only one of the two, so the other is left null. Callers need to check
 * which one was given.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public sealed class PdfFormRemoveFieldsOptions : PdfFormOptions
    {
        private readonly HashSet<int> pageNumbers;


        private readonly SelectField selectField;


        /// <summary>
        /// The caller's set is kept by reference, not copied.
        /// </summary>
        public PdfFormRemoveFieldsOptions(HashSet<int> pagesNumbers)
        {
            pageNumbers = pagesNumbers;
        }


        public PdfFormRemoveFieldsOptions(int pageNumber)
        {
            pageNumbers = new HashSet<int> { pageNumber };
        }


        /// <summary>
        /// Inclusive range: (1, 3) gives {1, 2, 3}. If pageFrom &gt; pageTo, the set is empty.
        /// </summary>
        public PdfFormRemoveFieldsOptions(int pageFrom, int pageTo)
        {
            pageNumbers = new HashSet<int>();
            int i = pageFrom;
            for (; i <= pageTo; i++)
            {
                pageNumbers.Add(i);
            }
        }


        public PdfFormRemoveFieldsOptions(SelectField selectField)
        {
            this.selectField = selectField;
        }


        public HashSet<int> GetPageNumbers
        {
            get
            {
                return pageNumbers;
            }
        }


        public SelectField GetSelectFieldDelegate
        {
            get
            {
                return selectField;
            }
        }
    }
}
