using System;

namespace Aspose.Diagram
{
    /// <summary>
    /// Represents a unit with a formula string and a current value in this unit.
    /// </summary>
    /// <remarks>
    /// This object adds a value to the object <see cref="UnitFormulaErr">UnitFormulaErr</see>.
    /// </remarks>
    public class UnitFormulaErrV : UnitFormulaErr
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String m_v;


        /// <summary>
        /// Constructs object and initializes.
        /// </summary>
        /// <param name="unit">Unit of measure.</param>
        /// <param name="f">Formula or string expression.</param>
        /// <param name="err">Error code or empty string.</param>
        /// <param name="v">Value.</param>
        public UnitFormulaErrV(MeasureConst unit, String f, String err, String v) : base(unit, f, err)
        {
            this.m_v = v;
        }


        /// <summary>
        /// True only when the base reports a unit and formula and the value is exactly the empty
        /// string; a null value does not count as empty.
        /// </summary>
        internal bool HasEmptyValue() 
        {
            return HasUnitFormula() && m_v == string.Empty;
        }


        /// <summary>
        /// Gets or sets the string value of the object.
        /// </summary>
        public String Detail
        {
            get { return m_v;}
            set { m_v = value; }	
        }		


        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="value">The Object to compare with the current Object.</param>
        /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(Object value)
        {
            bool result = false;
            if(value is UnitFormulaErrV)
            {
                UnitFormulaErrV obj = (UnitFormulaErrV)value;
                // Both the value and the base fields must match, so two objects differing only in
                // value are unequal.
                result = (this.m_v == obj.m_v) && base.Equals(obj);
            }
            return result;
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns> 
        public override int GetHashCode()
        {
            // Uses only the base hash, so objects that are equal here also hash equally even
            // though the value is ignored.
            return base.GetHashCode();
        }


		/// <summary>
		/// Implements clone.
		/// </summary>
		/// <returns>Returns cloned object.</returns>
		[ConditionalWrite(true)]
		public new object Clone()
		{
			// Delegates to the base clone; this class adds no copying of its own for the value.
			return base.Clone();
		}

    }
}
