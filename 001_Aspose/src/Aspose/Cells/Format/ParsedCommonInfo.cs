/*
 * Parse result for values that are neither numbers nor dates. The value type is set explicitly
 * through SetValueType, defaults to IsNull, and is restored to IsNull by Reset.
 */
using System;

namespace Aspose.Cells.Format
{
    internal class ParsedCommonInfo : ParsedInfo
    {
        internal override ParsedInfo GetCopy()
        {
            ParsedCommonInfo info = new ParsedCommonInfo();
            info.Copy(this);
            return info;
        }

        internal override void Copy(ParsedInfo source)
        {
            base.Copy(source);
            // Value and format always come from the base copy; the type is copied only from
            // another ParsedCommonInfo.
            if (source is ParsedCommonInfo)
            {
                _type = ((ParsedCommonInfo)source)._type;
            }
        }

        private CellValueType _type = CellValueType.IsNull;

        public override CellValueType ValueType
        {
            get { return _type; }
        }

        public override int GetRoughNumber()
        {
            // Always -1, whatever the value type.
            return -1;
        }

        internal override void Reset()
        {
            base.Reset();
            _type = CellValueType.IsNull;
        }

        internal void SetValueType(CellValueType t)
        {
            _type = t;
        }
    }
}
