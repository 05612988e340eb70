/*
 * Parse result for numbers. Besides the base value and format, it records currency and percent
 * symbols, whether exponent notation was used, and a plain value string. ValueType is always
 * IsNumeric, and GetRoughNumber reports 0 only for plain digit formats.
 */
using System;

namespace Aspose.Cells.Format
{
    internal class ParsedNumberInfo : ParsedInfo
    {
        private string _currency = null;

        private string _percent = null;

        private string _plainValueString = null;

        internal override ParsedInfo GetCopy()
        {
            ParsedNumberInfo info = new ParsedNumberInfo();
            info.Copy(this);
            return info;
        }

        internal override void Copy(ParsedInfo source)
        {
            base.Copy(source);
            // Number-specific fields are copied only from another ParsedNumberInfo; otherwise they
            // keep their current values.
            if (source is ParsedNumberInfo)
            {
                ParsedNumberInfo info = (ParsedNumberInfo)source;
                this._currency = info._currency;
                this._percent = info._percent;
                this._plainValueString = info._plainValueString;
                this._isE = info._isE;
            }
        }

        public override CellValueType ValueType
        {
            get { return CellValueType.IsNumeric; }
        }

        public override int GetRoughNumber()
        {
            // Returns -1 as soon as any exponent, percent or currency was recorded. With no
            // format, the result is 0.
            if (_isE || _percent != null || _currency != null)
            {
                return -1;
            }
            string f = this.Format;
            if (f == null)
            {
                return 0;
            }
            // Scans the whole format, and only '#', '.' and '0' are allowed. "0.00" gives 0, while
            // "#,##0" hits ',' and gives -1. An empty format string also gives 0.
            for (int i = f.Length - 1; i > -1; i--)
            {
                switch (f[i])
                {
                    case '#':
                    case '.':
                    case '0':
                        break;
                    default:
                        return -1;
                }
            }
            return 0;
        }

        internal override void Reset()
        {
            // Returns every number-specific field to its default along with the base fields.
            base.Reset();
            _currency = null;
            _percent = null;
            _plainValueString = null;
            _isE = false;
        }

        internal void SetCurrency(string currency)
        {
            _currency = currency;
        }

        public string Currency
        {
            get { return _currency; }
        }

        internal void SetPercent(string percent)
        {
            this._percent = percent;
        }

        public string Percent
        {
            get { return _percent; }
        }

        private bool _isE = false;

        internal void SetIsE(bool isE)
        {
            this._isE = isE;
        }

        public bool IsE
        {
            get { return _isE; }
        }

        internal void SetPlainValueString(string plain)
        {
            this._plainValueString = plain;
        }

        public string PlainValueString
        {
            get { return _plainValueString; }
        }
    }
}
