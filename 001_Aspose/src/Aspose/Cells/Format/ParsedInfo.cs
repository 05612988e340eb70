/*
 * Abstract base of every parse result, holding the parsed value and the number format string.
 * Subclasses add their own state and extend Copy and Reset, calling the base versions so these two
 * fields move with them.
 */
using System;

namespace Aspose.Cells.Format
{
    internal abstract class ParsedInfo
    {
		internal abstract ParsedInfo GetCopy();

        /// <summary>
        /// ****外部调用****
        /// </summary>
        public abstract CellValueType ValueType { get; }

        /// <summary>
        /// ****外部调用****
        /// </summary>
        public abstract int GetRoughNumber();

        internal virtual void Copy(ParsedInfo source)
        {
            // Assigns the fields directly; no clone is made of the value object.
            this._value = source._value;
            this._format = source._format;
        }

        private object _value = null;

        public object Value
        {
            get { return _value; }
        }

        private string _format = null;


        internal virtual void Reset()
        {
            this._value = null;
            this._format = null;
        }

        internal void SetValue(object value)
        {
            this._value = value;
        }

        internal void SetFormat(string format)
        {
            this._format = format;
        }


        public string Format
        {
            get { return _format; }
        }
    }
}
