/*
 * Event data for one formula: its index, kind, path, reference, a flag, and a start and an end
 * position, each read and written through paired Get and Set methods. Apart from the flag, every
 * setter replaces the stored value. Fields left unset keep their defaults of zero, false or null.
 */
namespace Aspose.Diagram
{
    using System;
    using System.Diagnostics;

    internal class FormulaBase : EventArgs
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool flag;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Reference reference;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FormulaKind kind;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string path;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long start;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long end;

        internal FormulaBase()
        {
        }

        /// <summary>
        /// Sets only path and kind; index, flag, reference, start and end stay at their defaults.
        /// </summary>
        internal FormulaBase(string inputPath, FormulaKind imageType)
        {
            this.path = inputPath;
            this.kind = imageType;
        }

        public int GetIndex() =>
            this.index;

        public void SetIndex(int value)
        {
            this.index = value;
        }

        public Reference GetReference() =>
            this.reference;

        public void SetReference(Reference value)
        {
            this.reference = value;
        }

        public bool GetFlag() =>
            this.flag;

        public void SetFlag(bool value)
        {
            // The flag is sticky because it ORs in the new value: SetFlag(true) followed by
            // SetFlag(false) still leaves GetFlag returning true, and nothing here can clear it.
            this.flag = this.flag | value;
        }

        public FormulaKind GetKind() =>
            this.kind;

        public void SetKind(FormulaKind value)
        {
            this.kind = value;
        }

        public string GetPath() =>
            this.path;

        public void SetPath(string value)
        {
            this.path = value;
        }

        public long GetStart() =>
            this.start;

        public void SetStart(long value)
        {
            this.start = value;
        }

        public long GetEnd() =>
            this.end;

        public void SetEnd(long value)
        {
            this.end = value;
        }
    }
}
