using System;


namespace DraneZo.Generator
{
    /// <summary>
    /// Represents a RequiredFieldValidator control in the generated document.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class RequiredFieldValidator : BaseValidator, ICloneable
    {
        #region ICloneable Members

        public RequiredFieldValidator()
        {
        }

        internal override string ErrorMessageWithTag()
        {
            // ErrorMessage is concatenated without HTML encoding, so any markup it contains is
            // emitted as-is inside the red paragraph.
            string value = "<p style='color:red'>" + ErrorMessage + "</p>";
            return value;
        }


        /// <summary>
        /// Creates a copy of this entity.
        /// </summary>
        public override object Clone()
        {
            // Only ErrorMessage is carried over; any other state on the validator is not copied to
            // the clone.
            RequiredFieldValidator copy = new RequiredFieldValidator();
            copy.ErrorMessage = this.ErrorMessage;
            return copy;
        }
        #endregion

    }
} // end namespace DraneZo.Generator
