using System; 
using System.Diagnostics;
namespace Aspose.Diagram
{
    /// <summary>
    /// Specifies the pre-defined vertical alignment point (Y justification) for the insertion point of a text block.
    /// </summary>
    public class YJustify
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private YJustifyValue justifyValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UnitFormulaErr ufe;
        /// <summary>
        /// Initializes a new instance of the YJustify class.
        /// </summary>       
        /// <param name="value">A Yj data type predefined value.</param>        
        public YJustify(YJustifyValue value)
        {
            // The value is stored as given; no range check is made, so any cast integer is
            // accepted.
            justifyValue = value;
            // Every new instance starts with an undefined unit and empty formula and error
            // strings, so two instances built from the same value compare equal until the Ufe
            // contents differ.
            ufe = new UnitFormulaErr(MeasureConst.Undefined, string.Empty, string.Empty);
        }

        /// <summary>
        /// True only when both conditions hold: the value is Undefined and the Ufe check reports
        /// its state.
        /// </summary>
        internal bool IsUndefinedInError()
        {
            return justifyValue == YJustifyValue.Undefined && ufe.agcl();
        }

        /// <summary>
        /// Specifies the predefined value contained in the Cell element.
        /// </summary>
        public YJustifyValue Value
        {
            get
            {
                return justifyValue;
            }
            set
            {
                justifyValue = value;
            }
        }

        /// <summary>
        /// Specifies additional information about the predefined value contained in the Cell element.
        /// </summary>
        public UnitFormulaErr Ufe
        {
            get
            {
                return ufe;
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="value">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object value)
        {
            bool result = false;
            if (value is YJustify)
            {
                YJustify other = (YJustify)value;
                // Equality needs both the justification value and the Ufe to match; an object of
                // any other type, or null, yields false.
                result = (justifyValue == other.Value && ufe.Equals((object)other.Ufe));
            }
            return result;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // The hash comes from object identity, so two instances that Equals calls equal can
            // still hash differently; keying a dictionary or set on these by value will not find
            // matches.
            return base.GetHashCode();
        }
    }
}
