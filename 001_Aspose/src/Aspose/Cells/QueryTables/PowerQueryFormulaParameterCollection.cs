using System;
using Aspose.Cells;

namespace Aspose.Cells.QueryTables
{
    /// <summary>
    /// Represents the formula parameter collection for a Microsoft Power Query.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    [Obsolete("Use PowerQueryFormulaCollection class, instead.")]
    public class PowerQueryFormulaParameterCollection : CollectionBase<PowerQueryFormulaParameter>
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        public PowerQueryFormulaParameterCollection()
            : base()
        {
        }


        /// <summary>
        /// Internal so only the library fills the collection; no check rejects null or duplicate
        /// names.
        /// </summary>
        internal void AddParameter(PowerQueryFormulaParameter c)
        {
            this.InnerList.Add(c); 
        }


        /// <summary>
        /// Gets a PowerQueryFormulaParameter item by index.
        /// </summary>
        /// <param name="index">The index.</param>
        public PowerQueryFormulaParameter this[int index]
        {
            get
            {
                // Out-of-range indexes are not handled here and surface from InnerList.
                return this.InnerList[index];
               
            }
        }


        /// <summary>
        /// Gets a PowerQueryFormulaParameter item by name
        /// </summary>
        /// <param name="name">The formula parameter name.</param>
        public PowerQueryFormulaParameter this[string name]
        {
            
            // Returns the first parameter whose Name matches exactly, using ordinal,
            // case-sensitive string equality, or null when none matches; a linear scan, so cost
            // grows with the count.
            get
            {
                // Enumerates the collection itself, so order matches insertion order from
                // AddParameter.
                foreach (PowerQueryFormulaParameter parameter in this)
                {
                    if (parameter.Name == name)
                    {
                        return parameter;
                    }
                }
                return null;
            }
        }
    }
}
