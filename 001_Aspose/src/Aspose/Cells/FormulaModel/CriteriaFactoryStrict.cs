/*
 * Base factory that turns an operator token and a criteria key node into a Criteria object.
 * GetCriteria switches on the key's node type and calls the matching Get...Criteria method.
 * Subclasses override those methods to change matching rules. Each subclass must supply string
 * criteria, while number, Boolean, error and blank keys default to the plain criteria classes.
 */
using System;
using Aspose.Cells.CellsSs; 

namespace Aspose.Cells.FormulaModel
{
    abstract class CriteriaFactoryStrict : ICriteriaFactory
    {
        public abstract Criteria GetStringCriteria(byte oprToken, FormulaCalcNodeString key, FormulaCalcRelInfo relInfo);
        public abstract Criteria GetStringCriteria(byte oprToken, string key, FormulaCalcRelInfo relInfo);
        public virtual Criteria GetNumberCriteria(byte oprToken, double key, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaNumber(oprToken, key);
        }
        public virtual Criteria GetBooleanCriteria(byte oprToken, bool key, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaBoolean(oprToken, key);
        }

        public virtual Criteria GetErrorCriteria(byte oprToken, FormulaNodeError key, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaError(oprToken, key);
        }

        /// <summary>
        /// Default blank criteria: plain CriteriaNull, built with options 0.
        /// </summary>
        public virtual Criteria GetNullCriteria(byte oprToken, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaNull(oprToken);
        }

        /// <summary>
        /// Double and Boolean nodes are unwrapped to their values, while string and error nodes are
        /// passed on as nodes. Any node type not listed throws a CellsException that includes the
        /// key in its message.
        /// </summary>
        public virtual Criteria GetCriteria(byte oprToken, IFormulaCalcNode criteriaKey, FormulaCalcRelInfo relInfo)
        {
            switch (criteriaKey.NodeType)
            {
                case FormulaNodeType.Double:
                    return GetNumberCriteria(oprToken, ((FormulaCalcNodeDouble)criteriaKey).DoubleValue, relInfo);
                case FormulaNodeType.String:
                    return GetStringCriteria(oprToken, (FormulaCalcNodeString)criteriaKey, relInfo);
                case FormulaNodeType.Boolean:
                    return GetBooleanCriteria(oprToken, ((FormulaNodeBoolean)criteriaKey).BooleanValue, relInfo);
                case FormulaNodeType.Error:
                    return GetErrorCriteria(oprToken, (FormulaNodeError)criteriaKey, relInfo);
                case FormulaNodeType.Null:
                    return GetNullCriteria(oprToken, relInfo);
                default:
                    throw new CellsException(ExceptionType.Unknown, "Unsupported type of criteria key: " + criteriaKey);
            }
        }
    }
}
