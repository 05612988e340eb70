/*
 * Computes one aggregate for a pivot data field from a count of cells and a list of numeric
 * values, and returns it as a formula node holding a number, the null node or an error.
 * CalcFunction first decides whether there is anything to aggregate at all. It then dispatches on
 * the consolidation function to a private helper, and each helper walks the list once. Every
 * helper unboxes the list entries with a (double) cast, so the list must hold boxed doubles only.
 * Variance and standard deviation are built from the running sum of the values and the running sum
 * of their squares.
 */
namespace Aspose.Cells.Pivot
{

    using System.Collections;
    using Aspose.Cells.FormulaModel;

    /// <summary>
    /// 计算函数类
    /// </summary>
    class PivotFunctionHelper
    {
        /// <summary>
        /// 根据要求对制定的值计算
        /// </summary>
        /// <param name="function">要求</param>
        /// <param name="count">值个数</param>
        /// <param name="numberList">值列表</param>
        /// <param name="hasItem">是否包含空单元格</param>
        /// <returns>计算结果</returns>
        internal static IFormulaCalcNode CalcFunction(ConsolidationFunction function, int count, ArrayList numberList, bool hasItem)
        {
            // When no cells were counted and hasItem is false, the result is the null node for
            // every function, so the helpers below never see this case.
            if (count == 0 && !hasItem)
                return FormulaCalcNodeNull.Instance;
            switch (function)
            {
                case ConsolidationFunction.Count:
                    // Count reports the count argument, not the list length, so it can include
                    // cells that were not added to numberList; CountNums below reports only how
                    // many numeric values the list holds.
                    return FormulaNodeValueUtil.ToFormulaNode(count);
                case ConsolidationFunction.CountNums:
                    return FormulaNodeValueUtil.ToFormulaNode(numberList.Count);
                case ConsolidationFunction.Sum:
                    // Sum wraps a plain double and gives 0 for an empty list, because the loop
                    // body never runs.
                    return new FormulaCalcNodeDouble(Sum(numberList));
                case ConsolidationFunction.Max:
                    return Max(numberList);
                case ConsolidationFunction.Min:
                    return Min(numberList);
                case ConsolidationFunction.Product:
                    return Product(numberList);
                case ConsolidationFunction.StdDev:
                    return StdDev(numberList);
                case ConsolidationFunction.StdDevp:
                    return StdDevp(numberList);
                case ConsolidationFunction.Var:
                    return Var(numberList);
                case ConsolidationFunction.Varp:
                    return Varp(numberList);
                case ConsolidationFunction.Average:
                    return Average(numberList, hasItem);
            }
            // Any function value without a case above, for example one outside this switch, yields
            // the null node.
            return FormulaCalcNodeNull.Instance;
        }
        /// <summary>
        /// 求和
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>和</returns>
        private static double Sum(ArrayList numberList)
        {
            double sumResult = 0;
            for (int i = 0; i < numberList.Count; i++)
            {
                sumResult += (double)numberList[i];
            }
            return sumResult;
        }
        /// <summary>
        /// 最大
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>最大</returns>
        private static IFormulaCalcNode Max(ArrayList numberList)
        {
            // An empty list gives the zero node rather than an error, and Min does the same.
            // Otherwise the first value seeds the running maximum, so the loop starts at index 1.
            if (numberList.Count == 0)
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            double maxResult = (double)numberList[0];
            for (int i = 1; i < numberList.Count; i++)
            {
                if ((double)numberList[i] > maxResult)
                {
                    maxResult = (double)numberList[i];
                }
            }
            return new FormulaCalcNodeDouble(maxResult);
        }
        /// <summary>
        /// 最小
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>最小</returns>
        private static IFormulaCalcNode Min(ArrayList numberList)
        {
            if (numberList.Count == 0)
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            double minResult = (double)numberList[0];
            for (int i = 1; i < numberList.Count; i++)
            {
                if ((double)numberList[i] < minResult)
                {
                    minResult = (double)numberList[i];
                }
            }
            return new FormulaCalcNodeDouble(minResult);
        }
        /// <summary>
        /// 乘积
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>乘积</returns>
        private static IFormulaCalcNode Product(ArrayList numberList)
        {
            if (numberList.Count == 0)
                return FormulaCalcNodeDouble.VALUENODE_ZERO;
            // The product starts at 1, so the values 2, 3 and 4 give 2*3*4 = 24; the empty list
            // was already answered with the zero node above.
            double item = 1;
            for (int i = 0; i < numberList.Count; i++)
            {
                item *= (double)numberList[i];
            }
            return new FormulaCalcNodeDouble(item);
        }

        /// <summary>
        /// 总体标准偏差
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>总体标准偏差</returns>
        private static IFormulaCalcNode StdDevp(ArrayList numberList)
        {
            // The population formula divides by n squared, so at least one value is required; an
            // empty list yields the #DIV/0! error node.
            if (numberList.Count < 1)
                return FormulaNodeError.DivInstance;
            double ave = 0;
            double ave2 = 0;
            double count = numberList.Count;
            for (int i = 0; i < numberList.Count; i++)
            {
                double item = (double)numberList[i];
                ave += item;
                ave2 += item * item;
            }
            // The variance is (n*Σx² - (Σx)²)/n². Math.Max clamps a slightly negative result from
            // rounding to 0 so that Sqrt does not return NaN. For 1, 2, 3: n=3, Σx=6, Σx²=14,
            // (42-36)/9 ≈ 0.667, and its square root ≈ 0.816.
            return new FormulaCalcNodeDouble(System.Math.Sqrt(System.Math.Max(0, (count * ave2 - ave * ave) / (count * count))));
        }
        /// <summary>
        /// 总体方差
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>总体方差</returns>
        private static IFormulaCalcNode Varp(ArrayList numberList)
        {
            if (numberList.Count < 1)
                return FormulaNodeError.DivInstance;
            double ave = 0;
            double ave2 = 0;
            double count = numberList.Count;
            for (int i = 0; i < numberList.Count; i++)
            {
                double item = (double)numberList[i];
                ave += item;
                ave2 += item * item;
            }
            // Same sums as StdDevp, but with no clamp or root; for 1, 2, 3 this gives 6/9 ≈ 0.667.
            return new FormulaCalcNodeDouble((count * ave2 - ave * ave) / (count * count));
        }
        /// <summary>
        /// 方差
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>方差</returns>
        private static IFormulaCalcNode Var(ArrayList numberList)
        {
            // The sample formula divides by n(n-1), so fewer than two values yield the #DIV/0!
            // error node.
            if (numberList.Count < 2)
                return FormulaNodeError.DivInstance;
            double ave = 0;
            double ave2 = 0;
            double count = numberList.Count;
            for (int i = 0; i < numberList.Count; i++)
            {
                double item = (double)numberList[i];
                ave += item;
                ave2 += item * item;
            }
            // For 1, 2, 3: (3*14 - 36)/(3*2) = 6/6 = 1.
            return new FormulaCalcNodeDouble((count * ave2 - ave * ave) / (count * (count - 1)));
        }
        /// <summary>
        /// 平均值
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <param name="hasItem">是否含有item</param>
        /// <returns>平均值</returns>
        private static IFormulaCalcNode Average(ArrayList numberList, bool hasItem)
        {
            // An empty list gives #N/A when hasItem is true, meaning cells existed but none was
            // numeric; otherwise it gives the zero node.
            if (numberList.Count == 0)
            {
                if (hasItem)
                {
                    return FormulaNodeError.NAInstance;
                }
                else
                {
                    return FormulaCalcNodeDouble.VALUENODE_ZERO;
                }
            }
            double sumResult = 0;
            for (int i = 0; i < numberList.Count; i++)
            {
                sumResult += (double)numberList[i];
            }
            // For 2, 4, 9 the sum is 15 and the result is 15/3 = 5.
            return new FormulaCalcNodeDouble(sumResult / numberList.Count);
        }
        /// <summary>
        /// 标准偏差
        /// </summary>
        /// <param name="numberList">值集合</param>
        /// <returns>标准偏差</returns>
        private static IFormulaCalcNode StdDev(ArrayList numberList)
        {
            if (numberList.Count < 2)
                return FormulaNodeError.DivInstance;
            double ave = 0;
            double ave2 = 0;
            double count = numberList.Count;
            for (int i = 0; i < numberList.Count; i++)
            {
                double item = (double)numberList[i];
                ave += item;
                ave2 += item * item;
            }
            // This is the square root of the Var result, clamped at 0 the same way as StdDevp; for
            // 1, 2, 3 it gives sqrt(1) = 1.
            return new FormulaCalcNodeDouble(System.Math.Sqrt(System.Math.Max(0, (count * ave2 - ave * ave) / (count * (count - 1)))));
        }
    }
}
