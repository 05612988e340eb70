/*
 * Keeps parsed ODS number styles by data style name and turns one into a number format string on
 * request, adding a built-in format number for one date pattern.
 */
using System.Collections;
using Aspose.Cells.Ods;
using Aspose.Cells.Ods.Enums;
using Aspose.Cells.Ods.Constant;

namespace Aspose.Cells.Ods.DataInfo
{
    class ODSNumbers
    {
        /// <summary>
        /// Keys are data style names and values are ODSNumberStyleNode objects; adding the same
        /// name twice makes Hashtable.Add throw.
        /// </summary>
        private Hashtable Numbers = new Hashtable();

        internal object[] GetNumberFormat(string dataStyleName,Workbook workbook)
        {
            ODSNumberStyleNode numberStyleNode = (ODSNumberStyleNode)Numbers[dataStyleName];
            if (numberStyleNode == null)
            {
                return null;
            }
            // Element 0 holds the converted format string; element 1 holds a built-in format
            // number or stays null.
            object[] numberFormat=new object[2];
            string nf =numberStyleNode.ConvertToNumberFormat(Numbers);
            numberFormat[0] = nf;
            if (nf != null)
            {
                // Only a d/m/yy result whose format source is language maps to built-in 14.
                if(numberStyleNode.formatSource=="language")
                {
                    switch (nf)
                    {
                        case "d/m/yy":
                            numberFormat[1] = 14; break;
                        default:
                            break;
                    }
                }
            }
            return numberFormat;
        }

        internal void AddNumerStyleNode(string name, string text, string formatSource,  ArrayList maps)
        {
            this.Numbers.Add(name, new ODSNumberStyleNode(text, formatSource, maps));
        }
    }
}
