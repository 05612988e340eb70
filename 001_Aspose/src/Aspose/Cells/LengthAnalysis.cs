/*
 * Propagates length categories (Const, LengthX, LengthY, LengthMin, Angle, Unknown) through
 * arithmetic operators and functions. CombineByOperator and InferFunctionLength pick a merge rule
 * per operator or function, and MergeAllLengths folds a whole argument list. Const is the neutral
 * value in most rules, and anything unhandled yields Unknown.
 */
using System.Collections.Generic;

namespace Aspose.Cells
{
    internal sealed class LengthAnalysis
    {
        /// <summary>
        /// Multiply and Divide use MergeLength, Add uses MergeLengthMin and Subtract uses
        /// MergeLengthConst; any other operator returns Unknown.
        /// </summary>
        internal static EvalValue CombineByOperator(OpCode op, EvalValue left, EvalValue right)
        {
            EvalValue result = EvalValue.Unknown;
            switch (op)
            {
                case OpCode.Multiply:
                case OpCode.Divide:
                    result = MergeLength(left, right);
                    break;
                case OpCode.Add:
                    result = MergeLengthMin(left, right);
                    break;
                case OpCode.Subtract:
                    result = MergeLengthConst(left, right);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Const on either side is ignored and equal categories survive, so LengthX with LengthX
        /// stays LengthX, while LengthX with LengthY becomes LengthMin.
        /// </summary>
        internal static EvalValue MergeLength(EvalValue left, EvalValue right)
        {
            if (left == EvalValue.Const)
            {
                return right;
            }
            else if (right == EvalValue.Const)
            {
                return left;
            }
            else if (left == right)
            {
                return left;
            }
            else
            {
                return EvalValue.LengthMin;
            }
        }

        /// <summary>
        /// Unlike MergeLength, two equal non-Const categories still give LengthMin, so LengthX with
        /// LengthX yields LengthMin.
        /// </summary>
        internal static EvalValue MergeLengthMin(EvalValue left, EvalValue right)
        {
            if (left == EvalValue.Const)
            {
                return right;
            }
            else if (right == EvalValue.Const)
            {
                return left;
            }
            else
            {
                return EvalValue.LengthMin;
            }
        }

        /// <summary>
        /// Only a Const right operand keeps the left category; any other right operand gives Const.
        /// So LengthX with LengthY yields Const, and LengthX with Const yields LengthX.
        /// </summary>
        internal static EvalValue MergeLengthConst(EvalValue left, EvalValue right)
        {
            if (right == EvalValue.Const)
            {
                return left;
            }
            else
            {
                return EvalValue.Const;
            }
        }

        /// <summary>
        /// Sqrt reads args[0], so it needs at least one argument. If skips args[0] and merges only
        /// the remaining arguments.
        /// </summary>
        internal static EvalValue InferFunctionLength(FunctionKind function, System.Collections.Generic.List<EvalValue> args)
        {
            EvalValue result = EvalValue.Unknown;
            switch (function)
            {
                case FunctionKind.Sin:
                case FunctionKind.Cos:
                    result = EvalValue.Const;
                    break;
                case FunctionKind.Atan2:
                    result = EvalValue.Angle;
                    break;
                case FunctionKind.Sqrt:
                    result = args[0];
                    break;
                case FunctionKind.Min:
                case FunctionKind.Max:
                    result = MergeAllLengths(args);
                    break;
                case FunctionKind.If:
                    System.Collections.Generic.List<EvalValue> branches = new System.Collections.Generic.List<EvalValue>();
                    for (int index = 1; index < args.Count; index++)
                    {
                        branches.Add(args[index]);
                    }

                    result = MergeAllLengths(branches);
                    break;
            }

            return result;
        }

        /// <summary>
        /// An empty list, or one holding only Const, returns Const. A LengthMin ends the scan at
        /// once, and having both LengthX and LengthY also gives LengthMin. Otherwise the first
        /// non-Const value wins, so [Const, Angle, LengthX] returns Angle.
        /// </summary>
        internal static EvalValue MergeAllLengths(System.Collections.Generic.List<EvalValue> values)
        {
            bool allConst = true;
            bool hasMin = false;
            bool hasX = false;
            bool hasY = false;
            EvalValue first = EvalValue.Const;
            bool found = false;
            foreach (EvalValue value in values)
            {
                if (value != EvalValue.Const)
                {
                    allConst = false;
                    if (!found)
                    {
                        first = value;
                        found = true;
                    }
                }

                if (value == EvalValue.LengthMin)
                {
                    hasMin = true;
                    break;
                }
                else if (value == EvalValue.LengthX)
                {
                    hasX = true;
                }
                else if (value == EvalValue.LengthY)
                {
                    hasY = true;
                }
            }

            if (allConst)
            {
                return EvalValue.Const;
            }
            else if (hasMin)
            {
                return EvalValue.LengthMin;
            }
            else if (hasX && hasY)
            {
                return EvalValue.LengthMin;
            }
            else
            {
                return first;
            }
        }
    }
}
