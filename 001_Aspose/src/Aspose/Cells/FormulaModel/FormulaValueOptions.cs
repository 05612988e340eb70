/*
 * Packs all value options into one int. Bits 0-3 hold the accepted type, 0x10 is fail-on-error,
 * 0x20 is shrink-array and 0x40 is process-default. Bits 8-10 and 11-13 store the sequence of the
 * reject error and of the error-on-error, each read back through GetClassicBySequence.
 */
namespace Aspose.Cells.FormulaModel
{
    ///
    /// Formula Value Options
    ///
    internal class FormulaValueOptions
    {

        /// <summary>
        /// 0x740 starts with ProcessDefault set and the reject bits at 7, the value a null
        /// ErrorOnReject stores. Every other field starts at zero.
        /// </summary>
        private int _flag = 0x740;

        public FormulaValueAcceptedType AcceptedType { get { return (FormulaValueAcceptedType)(byte)(this._flag & 0xf); } set { this._flag &= ~0xf; this._flag |= (byte)value; } }
        public bool ShrinkArray { get { return (this._flag & 0x20) != 0; } set { if (value) this._flag |= (0x20); else this._flag &= ~0x20; } }
        public bool ProcessDefault { get { return (this._flag & 0x40) != 0; } set { if (value) this._flag |= (0x40); else this._flag &= ~0x40; } }
        public FormulaNodeError ErrorOnReject { get { return FormulaNodeError.GetClassicBySequence((this._flag >> 8) & 7); } set { if (value == null) { this._flag |= (0x700); } else { this._flag &= ~0x700; this._flag |= (value.Sequence << 8); } } }


        /// <summary>
        /// Clearing fail drops only 0x10 and leaves the stored error bits as they were, and a null
        /// err stores 7.
        /// </summary>
        public void SetErrorOnError(bool fail, FormulaNodeError err)
        {
            if (fail)
            {
                this._flag |= 0x10;
                if (err == null)
                {
                    this._flag |= 0x3800;
                }
                else
                {
                    this._flag &= ~0x3800;
                    this._flag |= (err.Sequence << 0xb);
                }
            }
            else
            {
                this._flag &= ~0x10;
            }
        }

        public bool FailOnError { get { return (this._flag & 0x10) != 0; } }
        public FormulaNodeError ErrorOnError { get { return FormulaNodeError.GetClassicBySequence((this._flag >> 11) & 7); } }

    }


}
