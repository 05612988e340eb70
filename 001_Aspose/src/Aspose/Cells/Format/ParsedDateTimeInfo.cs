/*
 * Parse result for dates and times. The base class holds the value and format, a flag set records
 * which fields were seen, and the value type is stored separately. The flags drive GetRoughNumber
 * and IsValidExcelDate.
 */
using System;

namespace Aspose.Cells.Format
{
    internal class ParsedDateTimeInfo : ParsedInfo
    {
        private DateTimeFieldType _fields = DateTimeFieldType.None;
        internal CellValueType _type;

        internal override ParsedInfo GetCopy()
        {
            ParsedDateTimeInfo info = new ParsedDateTimeInfo();
            info.Copy(this);
            return info;
        }

        internal override void Copy(ParsedInfo source)
        {
            base.Copy(source);
            if (source is ParsedDateTimeInfo)
            {
                ParsedDateTimeInfo info = (ParsedDateTimeInfo)source;
                this._fields = info._fields;
                this._type = info._type;
            }
        }

        public override CellValueType ValueType
        {
            get { return _type; }
        }

        public override int GetRoughNumber()
        {
            // Date plus time gives 22 and a date alone gives 14. AM/PM without a date gives 18,
            // and anything else gives 20.
            if ((_fields & DateTimeFieldType.Date) != 0)
            {
                if ((_fields & DateTimeFieldType.Time) != 0)
                {
                    return 22;
                }
                return 14;
            }
            else if ((_fields & DateTimeFieldType.AmPm) != 0)
            {
                return 18;
            }
            return 20;
        }

        internal override void Reset()
        {
            // Clears the value, format and field flags; _type keeps its value.
            base.Reset();
            this._fields = DateTimeFieldType.None;
        }

        internal void SetHasField(DateTimeFieldType field)
        {
            this._fields |= field;
        }

        public bool HasField(DateTimeFieldType field)
        {
            return (this._fields & field) != 0;
        }

        public bool IsValidExcelDate(bool date1904)
        {
            // A numeric result is valid only when date1904 is false. With a year field, Value must
            // hold a DateTime: years from 1904 on pass either way, and 1900 to 1903 pass only when
            // date1904 is false. Without a year field the result is true.
            if (_type == CellValueType.IsNumeric)
            {
                return !date1904;
            }
            if (HasField(DateTimeFieldType.Year))
            {
                int year = ((DateTime)Value).Year;
                return year >= 1904 || (!date1904 && year >= 1900);
            }
            return true;
        }
    }
}
