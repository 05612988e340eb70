/*
 * Evaluates function nodes in array context and gives user-defined and overridden built-in
 * functions to a lambda stored in a defined name or to a configured custom engine. Array
 * calculation first checks that every non-array parameter is a single value and otherwise leaves
 * the node unevaluated. The custom path caches whatever it produces in _cachedResult and returns
 * null when it does not handle the function.
 */
using System;
using System.Diagnostics;
using System.Numerics;
using Aspose.Cells.FormulaModel.CalcEngine;
using Aspose.Cells.FormulaModel.CalcEngine.ExternalCalc.Accessor;
using Aspose.Cells.FormulaModel.CalcEngine.ExternalCalc.Accessor.RefHandler;
using Aspose.Cells.FormulaModel.CalcEngine.ExternalCalc.External;
using Aspose.Cells.FormulaModel.Constraint;
using Aspose.Cells.FormulaModel.CustomDataModel.EntityTypes;
using Aspose.Cells.FormulaModel.PublicEnumType;
using Aspose.Cells.FormulaModel.ValueObjectType;

namespace Aspose.Cells.FormulaModel
{
    internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
    {
        /// <summary>
        /// Returns the node itself, unevaluated, when it is a LAMBDA or when any parameter is not
        /// single; with no parameters it calculates directly.
        /// </summary>
        public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
        {
            if (_arrParams == null || _arrParams.Length < 1)
                return Calculate(relInfo);
            if (_value.Index == FunctionIndex.LAMBDA)
                return this;
            int wrapMode = RangeDataWrapperUtil.InitWrapOptions(RefMode.Value);
            // Scans from the last parameter to the first and stops at the first parameter that is
            // not single.
            for (int i = _arrParams.Length - 1; i > -1; i--)
            {
                // Parameters declared with Array wrapper mode may be ranges, so only the other
                // parameters must be single values.
                if (_value.ParamProperties.GetParamWrapperMode(i) != RefMode.Array)
                {
                    if (!_arrParams[i].IsSingle(relInfo, wrapMode))
                        return this;
                }
            }

            return Calculate(relInfo);
        }

        public override bool SimpleValue => false;

        public override bool HasCalculation => true;

        /// <summary>
        /// A null result means no custom handling applied, so the caller can fall back to the
        /// normal calculation.
        /// </summary>
        private IFormulaCalcNode
            CustomCalcForWrapper(
                FormulaCalcRelInfo relInfo) //When the excel function is the same as the custom function, the custom function is processed first.
        {
            if (_value.Index == FunctionIndex.USER_DEFINED)
            {
                Name name = relInfo.Cache.Worksheets.m_Names[_value.Name];
                if (name != null && !name.Props.External)
                {
                    // A match stores 3145728 so later calls skip the token scan; without a match
                    // the flag stays 0 and the scan repeats on each call.
                    if (name.Props.LambdaFlag == 0 && !name.Props.InvalidFormula((FormulaBaseRelInfo)relInfo))
                    {
                        FormulaHandlerDetectFunction lambdaDetector =
                            new FormulaHandlerDetectSpecificFunction(
                                (FormulaBaseRelInfo)relInfo, relInfo.GetFormulaTokenVisitor(), false, Function.GetFunction(582),
                                true);
                        lambdaDetector.Process(name.Props.BinaryFormula, 0, -1);
                        if (lambdaDetector.Matched)
                            name.Props.LambdaFlag = 3145728;
                    }

                    if (name.Props.LambdaFlag == 3145728)
                    {
                        // Reuses the name's cached result when present and otherwise evaluates the
                        // name afresh.
                        IFormulaCalcNode n = name.Props.CachedResult;
                        if (n == null)
                            n = new FormulaCalcNodeName(_retMode, name, -1).Calculate(relInfo);
                        // A result that is not a function, such as a plain value or an error, is
                        // returned as the function's result.
                        if (n.NodeType != FormulaNodeType.Function)
                        {
                            return n;
                        }

                        // Clones the cached node so that the name's cached instance is not the one
                        // handed to CalculateLambda with this call's parameters.
                        if (n == name.Props.CachedResult)
                        {
                            n = (FormulaCalcNodeFunction)n.DeepClone(0);
                        }

                        return FormulaTokenBinToValue.CalculateLambda(relInfo, (FormulaCalcNodeFunction)n,
                            _arrParams);
                    }
                }

                // The engine decides through CustomResult; only then is ResultObj converted and
                // cached.
                if (relInfo.Cache.CalcOptions.InnerCustomEngine != null)
                {
                    CalculationData data = new CalculationData(relInfo, this);
                    relInfo.Cache.CalcOptions.InnerCustomEngine.Calculate(data);
                    if (data.CustomResult)
                    {
                        if (_cachedResult == null)
                            _cachedResult = new FormulaNodeValuesCache();
                        _cachedResult.CalculatedValue = FormulaNodeValueUtil.ToFormulaNode(data.ResultObj, relInfo);
                        return _cachedResult.CalculatedValue;
                    }
                }

                // An unresolved user-defined function ends as the #NAME? error, cached like any
                // other result.
                if (_cachedResult == null)
                    _cachedResult = new FormulaNodeValuesCache();
                _cachedResult.CalculatedValue = FormulaNodeError.NameInstance;
                return _cachedResult.CalculatedValue;
            }
            else
            {
                // Built-in functions reach the custom engine only when ProcessBuiltInFunctions is
                // set.
                if (relInfo.Cache.CalcOptions.InnerCustomEngine != null &&
                    relInfo.Cache.CalcOptions.InnerCustomEngine.ProcessBuiltInFunctions)
                {
                    // STOCKHISTORY skips the engine and goes straight to CalculateFunc.
                    if (_value.Index == FunctionIndex.STOCKHISTORY)
                    {
                        return CalculateFunc(relInfo);
                    }

                    CalculationData data = new CalculationData(relInfo, this);
                    relInfo.Cache.CalcOptions.InnerCustomEngine.Calculate(data);
                    if (data.CustomResult)
                    {
                        if (_cachedResult == null)
                            _cachedResult = new FormulaNodeValuesCache();
                        _cachedResult.CalculatedValue = FormulaNodeValueUtil.ToFormulaNode(data.ResultObj, relInfo);
                        return _cachedResult.CalculatedValue;
                    }
                }

                return null;
            }
        }
    }
}
