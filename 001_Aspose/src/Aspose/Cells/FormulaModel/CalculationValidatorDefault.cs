/*
 * Decides whether a recalculated raw cell value differs from the original one, returning true for
 * a mismatch. Numbers stored either as doubles or as RK integers are decoded to doubles and
 * compared through the two protected virtual checks, which subclasses override to change the
 * tolerance. A null on one side counts as zero or as an empty string. BuildValueInfo renders a
 * type and value as text for reporting.
 */
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    public class CalculationValidatorDefault : ICalculationValidator
    {
        /// <summary>
        /// Shared instance; the class has no instance fields.
        /// </summary>
        internal static readonly CalculationValidatorDefault Instance = new CalculationValidatorDefault();

        /// <summary>
        /// Returns true when the pair counts as a mismatch. Example: original Null against new
        /// Double 0.0 goes to FailZero(0.0), which passes, so an empty cell and a computed zero
        /// match; Null against an empty string also matches.
        /// </summary>
        public bool Fail(RawCellValueType tOrig, object vOrig, RawCellValueType tNew, object vNew)
        {
            switch (tOrig)
            {
                case RawCellValueType.Double:
                    switch (tNew)
                    {
                        case RawCellValueType.Double:
                            return Fail((double) vOrig, (double) vNew);
                        case RawCellValueType.RK:
                            return Fail((double) vOrig, RKHelper.ToDouble((int) vNew));
                        case RawCellValueType.Null:
                            return FailZero((double) vOrig);
                    }
                    // Any other new type, such as a string or bool, against an original number is
                    // a mismatch.
                    return true;
                case RawCellValueType.RK:
                    switch (tNew)
                    {
                        case RawCellValueType.Double:
                            return Fail(RKHelper.ToDouble((int) vOrig), (double) vNew);
                        case RawCellValueType.RK:
                            // Two RK values are turned into doubles before the tolerance comparison.
                            return Fail(RKHelper.ToDouble((int) vOrig), RKHelper.ToDouble((int) vNew));
                        case RawCellValueType.Null:
                            return FailZero(RKHelper.ToDouble((int) vOrig));
                    }
                    return true;
                case RawCellValueType.Null:
                    switch (tNew)
                    {
                        case RawCellValueType.Double:
                            return FailZero((double) vNew);
                        case RawCellValueType.RK:
                            return FailZero(RKHelper.ToDouble((int) vNew));
                        case RawCellValueType.String:
                            // A null original matches only the empty string.
                            return ((string) vNew).Length > 0;
                        case RawCellValueType.Null:
                            return false;
                    }
                    return true;
                case RawCellValueType.String:
                    if (tNew == RawCellValueType.String)
                    {
                        // string.Equals(string) compares ordinally, so a difference in case counts
                        // as a mismatch.
                        return !((string) vOrig).Equals((string) vNew);
                    }
                    return true;
            }
            // Remaining original types (Bool, Error, Meta and others) match only when the type is
            // the same and the boxed values are equal through object.Equals.
            return tOrig != tNew || (!vOrig.Equals(vNew));
        }

        /// <summary>
        /// Default numeric check: both doubles go through PalDouble.ToExcelValue and must come out
        /// exactly equal.
        /// </summary>
        protected virtual bool Fail(double v1, double v2)
        {
            return PalDouble.ToExcelValue(v1) != PalDouble.ToExcelValue(v2);
        }

        protected virtual bool FailZero(double v)
        {
            return !NumberHelper.IsZero(v);
        }

        /// <summary>
        /// Appends a readable form of a raw value: Double 1.5 gives "Double-1.5", an RK value is
        /// decoded first, an error code is written as its error string, Meta values get no prefix
        /// and unrecognised types get "Unknown-".
        /// </summary>
        internal static void BuildValueInfo(RawCellValueType t, object v, StringBuilder sb)
        {
            switch (t)
            {
                case RawCellValueType.Null:
                    sb.Append("Null");
                    return;
                case RawCellValueType.RK:
                    sb.Append("Double-");
                    sb.Append(RKHelper.ToDouble((int) v));
                    return;
                case RawCellValueType.Error:
                    sb.Append(FormulaNodeError.GetInstance((byte) v).ErrorString);
                    return;
                case RawCellValueType.Bool:
                    sb.Append("Boolean-");
                    break;
                case RawCellValueType.Double:
                    sb.Append("Double-");
                    break;
                case RawCellValueType.String:
                    sb.Append("String-");
                    break;
                case RawCellValueType.Meta:
                    break;
                default:
                    sb.Append("Unknown-");
                    break;
            }
            sb.Append(v);
        }
    }
}
