/*
 * Chooses which form fields to flatten, either by a set of page numbers or by a selector delegate.
 * Each constructor fills only one of the two, so the other stays null. Readers must check which
 * one was given.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public sealed class PdfFormFlattenFieldsOptions : PdfFormOptions
    {
        private readonly HashSet<int> pageNumbers;


        private readonly SelectField selectField;


        /// <summary>
        /// The caller's set is stored by reference, so later changes to it show up here.
        /// </summary>
        public PdfFormFlattenFieldsOptions(HashSet<int> pagesNumbers)
        {
            pageNumbers = pagesNumbers;
        }


        public PdfFormFlattenFieldsOptions(int pageNumber)
        {
            pageNumbers = new HashSet<int> { pageNumber };
        }


        /// <summary>
        /// The range includes both ends: (2, 4) gives {2, 3, 4}. If pageFrom is greater than
        /// pageTo, the set is empty.
        /// </summary>
        public PdfFormFlattenFieldsOptions(int pageFrom, int pageTo)
        {
            pageNumbers = new HashSet<int>();
            int i = pageFrom;
            for (; i <= pageTo; i++)
            {
                pageNumbers.Add(i);
            }
        }


        public PdfFormFlattenFieldsOptions(SelectField selectField)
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
