/*
 * Builds lookup string criteria from a fixed options word. The bits in CriteriaString.OPTION_MASK
 * go to the criteria, and bit 4 selects the globalization settings from relInfo.Cache. Number,
 * Boolean, error and blank keys use the CriteriaFactoryStrict defaults.
 */
using Aspose.Cells.CellsSs; 

namespace Aspose.Cells.FormulaModel
{
    class CriteriaFactoryLookup : CriteriaFactoryStrict
    {
        internal const int OPTION_COLLATION_STRING = 4;

        readonly int _options;

        internal CriteriaFactoryLookup(int options)
        {
            _options = options;
        }

        public override Criteria GetStringCriteria(byte oprToken, FormulaCalcNodeString key, FormulaCalcRelInfo relInfo)
        {
            // relInfo is dereferenced only when bit 4 is set.
            return new CriteriaString(oprToken, key, _options & CriteriaString.OPTION_MASK, (_options & OPTION_COLLATION_STRING) != 0 ? relInfo.Cache.GlobalizationSettings : null);
        }
        public override Criteria GetStringCriteria(byte oprToken, string key, FormulaCalcRelInfo relInfo)
        {
            return new CriteriaString(oprToken, key, _options & CriteriaString.OPTION_MASK, (_options & OPTION_COLLATION_STRING) != 0 ? relInfo.Cache.GlobalizationSettings : null);
        }
    }
}
