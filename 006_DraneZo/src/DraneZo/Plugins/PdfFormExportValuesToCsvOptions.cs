/*
 * Holds the field selector and the delimiter for a CSV export of form values. Both are fixed in
 * the constructor and then only read.
 */
namespace DraneZo.Plugins
{
    public sealed class PdfFormExportValuesToCsvOptions : PdfFormOptions
    {
        private readonly SelectField selectField;


        private readonly char delimeter;


        /// <summary>
        /// The delimiter defaults to a comma. The selector is stored as given, with no null check.
        /// </summary>
        public PdfFormExportValuesToCsvOptions(SelectField selectField, char delimeter = ',')
        {
            this.selectField = selectField;
            this.delimeter = delimeter;
        }


        public SelectField GetSelectFieldDelegate
        {
            get
            {
                return selectField;
            }
        }


        public char GetDelimeter
        {
            get
            {
                return delimeter;
            }
        }
    }
}
