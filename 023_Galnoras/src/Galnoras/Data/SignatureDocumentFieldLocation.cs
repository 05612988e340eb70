/*
 * Places a document field on one page as a rectangle given by decimal X, Y, width and height, with
 * optional font styling and a byte alignment code.
 */
using System;

namespace Galnoras.Data
{
    public class SignatureDocumentFieldLocation
    {
        public int Id { get; set; }
        public Nullable<int> FieldId { get; set; }
        public int Page { get; set; }
        public decimal LocationX { get; set; }
        public decimal LocationY { get; set; }
        public string Guid { get; set; }
        public decimal LocationWidth { get; set; }
        public decimal LocationHeight { get; set; }
        public string FontName { get; set; }
        /// <summary>
        /// Font size and the style flags are nullable, so an unset value stays distinct from zero
        /// or false.
        /// </summary>
        public Nullable<decimal> FontSize { get; set; }
        public Nullable<bool> FontBold { get; set; }
        public Nullable<bool> FontItalic { get; set; }
        public Nullable<bool> FontUnderline { get; set; }
        public string FontColor { get; set; }
        public byte Alignment { get; set; }
    
        public virtual SignatureDocumentField SignatureDocumentField { get; set; }
    }
}
