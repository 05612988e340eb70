/*
 * Supplies criteria objects for numbers, strings, Booleans and errors, with nested number and
 * string variants that widen what counts as a match. GetCriteria, inherited from
 * CriteriaFactoryStrict, dispatches on the key's node type to these overrides. The nested number
 * criteria keeps relInfo so that text can be parsed as a number under the equal operator. The
 * nested string criteria lets Boolean and blank values be matched as text under equal with a
 * non-regex matcher.
 */
using System;
using Aspose.Cells.CellsSs; 

namespace Aspose.Cells.FormulaModel
{
    class CriteriaFactoryIfs: CriteriaFactoryStrict
    {
        public override Criteria GetNumberCriteria(byte oprToken, double key, FormulaCalcRelInfo relInfo)
        {
            // Only the number criteria keeps relInfo; the string, Boolean and error criteria are
            // built without it.
            return new IfsCriteriaNumber(oprToken, key, relInfo);
        }
        public override Criteria GetStringCriteria(byte oprToken, FormulaCalcNodeString key, FormulaCalcRelInfo relInfo)
        {
            // relInfo is ignored here; the nested class fixes options to 3 and passes no
            // globalization settings.
            return new IfsCriteriaString(oprToken, key);
        }

        public override Criteria GetStringCriteria(byte oprToken, string key, FormulaCalcRelInfo relInfo)
        {
            return new IfsCriteriaString(oprToken, key);
        }
        public override Criteria GetBooleanCriteria(byte oprToken, bool key, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaBoolean(oprToken, key);
        }

        public override Criteria GetErrorCriteria(byte oprToken, FormulaNodeError key, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaError(oprToken, key);
        }

        /// <summary>
        /// Blank-key criteria: under equal it matches blank values and empty strings, and under any
        /// other operator Match returns false for every input, non-blank ones included.
        /// </summary>
        class IfsCriteriaNull : CriteriaNull
        {
            internal IfsCriteriaNull(byte oprToken)
                :base(oprToken)
            { }

            protected IfsCriteriaNull(byte oprToken, IfsCriteriaNull src)
                : base(oprToken, src)
            {}
            internal override Criteria DeriveInstance(byte oprToken)
            {
                return new IfsCriteriaNull(oprToken, this);
            }

            /// <summary>
            /// Every string is denied unless the operator is equal, because only the equal branch
            /// of Match can return true.
            /// </summary>
            public override bool DenyAllString
            {
                get { return !this.IsEQ; }
            }

            public override string[] FiniteMatchedString
            {
                get
                {
                    // Under equal, the empty string is the single string that can match; otherwise
                    // null is returned.
                    return IsEQ ? new string[] { "" } : null;
                }
            }

            public override bool Match(RawCellValueType plainType, object plainValue)
            {
                if (IsEQ)
                {
                    // A string cell counts as blank when its text is null or empty.
                    return plainType == RawCellValueType.Null || (plainType == RawCellValueType.String && String.IsNullOrEmpty((String)plainValue));
                }
                else
                    return false;
            }

            public override bool Match(IFormulaCalcNode simpleValue)
            {
                if (IsEQ)
                {
                    return simpleValue.IsNullNode || (simpleValue.IsStringNode && ((FormulaCalcNodeString)simpleValue).IsEmpty);
                }
                else
                    return false;
            }
        }

        class IfsCriteriaNumber : CriteriaNumber
        {
            /// <summary>
            /// Used to parse string values as numbers in Match, and copied to derived instances.
            /// </summary>
            FormulaCalcRelInfo _relInfo;

            internal IfsCriteriaNumber(byte oprToken, double key, FormulaCalcRelInfo relInfo)
                : base(oprToken, key)
            {
                _relInfo = relInfo;
            }

            protected IfsCriteriaNumber(byte oprToken, IfsCriteriaNumber src)
                : base(oprToken, src)
            {
                _relInfo = src._relInfo;
            }
            internal override Criteria DeriveInstance(byte oprToken)
            {
                return new IfsCriteriaNumber(oprToken, this);
            }

            public override bool DenyAllString
            {
                get { return IsExactMatch; }
            }
            /// <summary>
            /// Only this node overload is widened; raw cell values still go through
            /// CriteriaNumber's Match.
            /// </summary>
            public override bool Match(IFormulaCalcNode simpleValue)
            {
                if (simpleValue.IsNumericNode)
                {
                    return MatchValue(simpleValue);
                }
                else if (IsEQ && simpleValue.IsStringNode)
                {
                    // Example: key 5 with equal matches the text "5" when ParseDouble reads it as
                    // 5. Text that fails to parse gives null and no match.
                    FormulaCalcNodeDouble dNode = FormulaNodeValueUtil.ParseDouble(((FormulaCalcNodeString)simpleValue).StringValue, _relInfo);
                    if(dNode !=null) return CalcMath.IsEqual(dNode.DoubleValue, _key);
                    return false;
                }
                // Strings under other operators, and all non-numeric, non-string nodes, fall back
                // to IsNE.
                return IsNE;
            }
        }

        class IfsCriteriaString : CriteriaString
        {
            /// <summary>
            /// Both constructors pass options 3 and no globalization settings to CriteriaString.
            /// </summary>
            internal IfsCriteriaString(byte oprToken, string key)
                : base(oprToken, key, 3, null)
            {
            }
            internal IfsCriteriaString(byte oprToken, FormulaCalcNodeString key)
                : base(oprToken, key, 3, null)
            {
            }

            protected IfsCriteriaString(byte oprToken, IfsCriteriaString src)
                : base(oprToken, src)
            { }

            internal override Criteria DeriveInstance(byte oprToken)
            {
                return new IfsCriteriaString(oprToken, this);
            }

            public override bool Match(RawCellValueType plainType, object plainValue)
            {
                switch (plainType)
                {
                    case RawCellValueType.String:
                        return Match((string)plainValue);
                    case RawCellValueType.Bool:
                        // Under equal with a non-regex matcher, a Boolean is matched as the string
                        // node for TRUE or FALSE. Regex matchers and other operators get IsNE.
                        return IsEQ && !_matcher.IsRegex ? MatchValue(((bool)plainValue) ? FormulaCalcNodeString.VALUENODE_TRUE : FormulaCalcNodeString.VALUENODE_FALSE) : IsNE;
                    case RawCellValueType.Null:
                        // A blank cell is matched as the empty string under the same conditions.
                        return IsEQ && !_matcher.IsRegex ? _matcher.Match("") : IsNE;
                    default:
                        return IsNE;
                }
            }

            public override bool Match(IFormulaCalcNode simpleValue)
            {
                // Mirrors the raw-value overload for calc nodes, so both paths treat Boolean and
                // blank inputs alike.
                switch (simpleValue.NodeType)
                {
                    case FormulaNodeType.String:
                        return MatchValue(simpleValue);
                    case FormulaNodeType.Boolean:
                        return IsEQ && !_matcher.IsRegex ? MatchValue(((FormulaNodeBoolean)simpleValue).BooleanValue ? FormulaCalcNodeString.VALUENODE_TRUE : FormulaCalcNodeString.VALUENODE_FALSE) : IsNE;
                    case FormulaNodeType.Null:
                        return IsEQ && !_matcher.IsRegex ? _matcher.Match("") : IsNE;
                    default:
                        return IsNE;
                }
            }
        }
    }
}
