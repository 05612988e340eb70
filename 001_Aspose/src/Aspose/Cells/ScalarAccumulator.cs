/*
 * Multiplies numeric values coming from CellValueCoercer, and a zero locks the result at 0. Resize
 * starts a new accumulation, and each Result callback updates product, hasZero and hasValue. Take
 * returns the product, or NumberValue.aiug if nothing arrived. Once hasZero is set,
 * IsSecondaryAllowed returns true and later values no longer change the product.
 */
using System;

using Aspose.Cells.Charts;

namespace Aspose.Cells
{
    internal sealed class ScalarAccumulator : CellValueCoercer
    {
        double product = 1;
        /// <summary>
        /// Once set, it stays true until Resize, and product stays 0.
        /// </summary>
        bool hasZero = false;
        bool hasValue = false;

        public ScalarAccumulator(bool passNumeric)
            : base(false, false, passNumeric)
        {
        }

        public override void Resize(int first, int last)
        {
            this.product = 1;
            this.hasZero = false;
            this.hasValue = false;
        }

        public override FormulaValue2 Take()
        {
            if (this.hasValue)
            {
                return new NumberValue(this.product);
            }
            return NumberValue.aiug;
        }

        protected override bool IsPrimaryAllowed()
        {
            return false;
        }

        protected override bool IsSecondaryAllowed()
        {
            return this.hasZero;
        }

        protected override FormulaValue2 ResultEmpty()
        {
            // An empty value counts as a zero factor, as does any value routed through
            // ResultFromInt, whatever its argument.
            this.hasValue = true;
            this.hasZero = true;
            this.product = 0.0;
            return BoolValue.FalseInstance;
        }

        protected override FormulaValue2 ResultFromInt(int argument1)
        {
            this.hasValue = true;
            this.hasZero = true;
            this.product = 0.0;
            return BoolValue.FalseInstance;
        }

        protected override FormulaValue2 ResultFromDouble(double argument1)
        {
            this.hasValue = true;
            if (this.hasZero)
            {
                return BoolValue.FalseInstance;
            }
            // A zero factor returns false to the caller; a nonzero factor returns null after
            // multiplying.
            if (argument1 == 0.0)
            { 
                this.hasZero = true;
                this.product = 0.0;
                return BoolValue.FalseInstance;
            }
            this.product *= argument1;
            return null;
        }

        protected override FormulaValue2 ResultFromDoubleAndInt(double argument1, int argument2)
        {
            this.hasValue = true;
            if (this.hasZero)
            {
                return BoolValue.FalseInstance;
            }
            if (argument1 == 0.0)
            {
                this.hasZero = true;
                this.product = 0.0;
                return BoolValue.FalseInstance;
            }
            // Multiplies by argument1 raised to argument2: 3 and 2 multiply the product by 9,
            // while 3 and -1 divide it by 3.
            this.product *= Math.Pow(argument1, (double)argument2);
            return null;
        }
    }
}
