using System;

internal abstract partial class Operator : ElementBase
{
    public sealed class SizedOperator : NamedValue, ryp, Annotation, IMarkable
    {
        /// <summary>
        /// Creates the term with the given value.
        /// </summary>
        /// <param name="index">The value; must be greater than zero.</param>
        public SizedOperator(int index) : base(clm.aull(-530981845), new IntValue(index))
        {
            // Zero and negative values are rejected after the base constructor has already stored
            // the value, so a failed call leaves no usable instance.
            if (index <= 0)
                throw new ArgumentException(string.Format(clm.aull(-530984591), index));
        }
    }
}
