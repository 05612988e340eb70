/*
 * Computes a single consolidated result from a list of numbers for a chosen ConsolidationFunction.
 * CreateConsolidation dispatches on the function, and each private helper walks the list once,
 * unboxing every entry as a double, so the list must hold only boxed doubles. The count argument
 * is separate from the list: Count and CountNums return it directly, while every other function
 * uses the list's own length. Empty or too-short lists map to NumberValue.aiug, ErrorValue.agrw or
 * ErrorValue.agrx, depending on the function.
 */
using Aspose.Cells;
using System;
using System.Collections;
    /// <summary>
    /// Has only static members and keeps no state between calls.
    /// </summary>
    internal sealed class ConsolidationCalculator
    {
        /// <summary>
        /// includeEmpty does two jobs: it lets a zero count get past the first check, and for
        /// Average it selects which result an empty list produces. Functions not listed in the
        /// switch return NullTypeMarker.NullRef.
        /// </summary>
        internal static FormulaValue2 CreateConsolidation(ConsolidationFunction function, int count, ArrayList values, bool includeEmpty)
        {
            if (count == 0 && !includeEmpty)
            {
                return NullTypeMarker.NullRef;
            }
            switch (function)
            {
                case ConsolidationFunction.Count:
                    {
                        return ValueConverter2.ToNumberFromInt(count);
                    }
                case ConsolidationFunction.CountNums:
                    {
                        return ValueConverter2.ToNumberFromInt(count);
                    }
                case ConsolidationFunction.Sum:
                    {
                        // The sum of an empty list is 0, so Sum never yields an error value.
                        return new NumberValue(ConsolidationCalculator.ComputeSum(values));
                    }
                case ConsolidationFunction.Max:
                    {
                        return ConsolidationCalculator.ComputeMax(values);
                    }
                case ConsolidationFunction.Min:
                    {
                        return ConsolidationCalculator.ComputeMin(values);
                    }
                case ConsolidationFunction.Product:
                    {
                        return ConsolidationCalculator.ComputeProduct(values);
                    }
                case ConsolidationFunction.StdDev:
                    {
                        return ConsolidationCalculator.ComputeStdDev(values);
                    }
                case ConsolidationFunction.StdDevp:
                    {
                        return ConsolidationCalculator.ComputeStdDevP(values);
                    }
                case ConsolidationFunction.Var:
                    {
                        return ConsolidationCalculator.ComputeVar(values);
                    }
                case ConsolidationFunction.Varp:
                    {
                        return ConsolidationCalculator.ComputeVarP(values);
                    }
                case ConsolidationFunction.Average:
                    {
                        return ConsolidationCalculator.ComputeAverage(values, includeEmpty);
                    }
                default:
                    {
                        return NullTypeMarker.NullRef;
                    }
            }
        }

        private static double ComputeSum(ArrayList values)
        {
            double sum = 0;
            for (int index = 0; index < values.Count; index++)
            {
                sum += (double)values[index];
            }
            return sum;
        }

        /// <summary>
        /// An empty list returns NumberValue.aiug instead of a number; otherwise a linear scan
        /// keeps the first largest value.
        /// </summary>
        private static FormulaValue2 ComputeMax(ArrayList values)
        {
            if (values.Count == 0)
            {
                return NumberValue.aiug;
            }
            double max = (double)values[0];
            for (int index = 1; index < values.Count; index++)
            {
                if ((double)values[index] > max)
                {
                    max = (double)values[index];
                }
            }
            return new NumberValue(max);
        }

        /// <summary>
        /// Same as ComputeMax with the comparison reversed.
        /// </summary>
        private static FormulaValue2 ComputeMin(ArrayList values)
        {
            if (values.Count == 0)
            {
                return NumberValue.aiug;
            }
            double min = (double)values[0];
            for (int index = 1; index < values.Count; index++)
            {
                if ((double)values[index] < min)
                {
                    min = (double)values[index];
                }
            }
            return new NumberValue(min);
        }

        /// <summary>
        /// An empty list returns NumberValue.aiug rather than the starting product of 1.
        /// </summary>
        private static FormulaValue2 ComputeProduct(ArrayList values)
        {
            if (values.Count == 0)
            {
                return NumberValue.aiug;
            }
            double product = 1;
            for (int index = 0; index < values.Count; index++)
            {
                product *= (double)values[index];
            }
            return new NumberValue(product);
        }

        /// <summary>
        /// Population standard deviation from one pass, using (n·Σx² − (Σx)²) / n². Example: for 1,
        /// 2, 3, n=3, Σx=6 and Σx²=14, giving (42−36)/9 ≈ 0.667 and a root of about 0.816. Math.Max
        /// lifts a slightly negative rounding result to 0 before Math.Sqrt, so the root is not NaN
        /// in that case.
        /// </summary>
        private static FormulaValue2 ComputeStdDevP(ArrayList values)
        {
            if (values.Count < 1)
            {
                return ErrorValue.agrw;
            }
            double sum = 0;
            double sumOfSquares = 0;
            int count = values.Count;
            for (int index = 0; index < values.Count; index++)
            {
                double value = (double)values[index];
                sum += value;
                sumOfSquares += value * value;
            }
            // count is widened to double before squaring so large lists stay in range.
            return new NumberValue(Math.Sqrt(Math.Max(0, ((double)count * sumOfSquares - sum * sum) / ((double)count * count))));
        }

        /// <summary>
        /// Population variance from the same one-pass sums as ComputeStdDevP, returned without a
        /// root; a single value gives 0.
        /// </summary>
        private static FormulaValue2 ComputeVarP(ArrayList values)
        {
            if (values.Count < 1)
            {
                return ErrorValue.agrw;
            }
            double sum = 0;
            double sumOfSquares = 0;
            int count = values.Count;
            for (int index = 0; index < values.Count; index++)
            {
                double value = (double)values[index];
                sum += value;
                sumOfSquares += value * value;
            }
            return new NumberValue(((double)count * sumOfSquares - sum * sum) / ((double)count * count));
        }

        /// <summary>
        /// Sample variance divides by n(n−1), which needs at least two values. For 1, 2, 3 this
        /// gives (42−36)/(3·2) = 1.
        /// </summary>
        private static FormulaValue2 ComputeVar(ArrayList values)
        {
            if (values.Count < 2)
            {
                return ErrorValue.agrw;
            }
            double sum = 0;
            double sumOfSquares = 0;
            // Held as a double so that count * (count - 1) is computed in floating point.
            double count = values.Count;
            for (int index = 0; index < values.Count; index++)
            {
                double value = (double)values[index];
                sum += value;
                sumOfSquares += value * value;
            }
            return new NumberValue((count * sumOfSquares - sum * sum) / (count * (count - 1)));
        }

        /// <summary>
        /// An empty list returns ErrorValue.agrx when includeEmpty is set and NumberValue.aiug
        /// otherwise. Through CreateConsolidation, an empty list reaches this point only if count
        /// was nonzero or includeEmpty was true.
        /// </summary>
        private static FormulaValue2 ComputeAverage(ArrayList values, bool includeEmpty)
        {
            if (values.Count == 0)
            {
                if (includeEmpty)
                {
                    return ErrorValue.agrx;
                }
                return NumberValue.aiug;
            }
            double sum = 0;
            for (int index = 0; index < values.Count; index++)
            {
                sum += (double)values[index];
            }
            return new NumberValue(sum / (double)values.Count);
        }

        /// <summary>
        /// Sample standard deviation: the root of the ComputeVar value, with the same Math.Max
        /// floor as ComputeStdDevP. For 1, 2, 3 the result is 1.
        /// </summary>
        private static FormulaValue2 ComputeStdDev(ArrayList values)
        {
            if (values.Count < 2)
            {
                return ErrorValue.agrw;
            }
            double sum = 0;
            double sumOfSquares = 0;
            double count = values.Count;
            for (int index = 0; index < values.Count; index++)
            {
                double value = (double)values[index];
                sum += value;
                sumOfSquares += value * value;
            }
            return new NumberValue(Math.Sqrt(Math.Max(0, (count * sumOfSquares - sum * sum) / (count * (count - 1)))));
        }
    }
