/*
 * Places one template field on one page of a template document, with position, size, font and
 * alignment, and references both the field and the document.
 */
namespace Galnoras.Data
{
    using System;
    
    public class SignatureTemplateFieldLocation
    {
        public decimal Id { get; set; }
        public decimal FieldId { get; set; }
        public int Page { get; set; }
        /// <summary>
        /// Position and size are decimals, and this type fixes no unit for them.
        /// </summary>
        public decimal LocationX { get; set; }
        public decimal LocationY { get; set; }
        public string Guid { get; set; }
        /// <summary>
        /// The document is named twice, by TemplateDocumentGuid and by the int TemplateDocumentId,
        /// and nothing here keeps the two in step.
        /// </summary>
        public string TemplateDocumentGuid { get; set; }
        public decimal LocationWidth { get; set; }
        public decimal LocationHeight { get; set; }
        public string FontName { get; set; }
        /// <summary>
        /// Font size and the three style flags are nullable, so a location can leave them unset.
        /// </summary>
        public Nullable<decimal> FontSize { get; set; }
        public Nullable<bool> FontBold { get; set; }
        public Nullable<bool> FontItalic { get; set; }
        public Nullable<bool> FontUnderline { get; set; }
        public string FontColor { get; set; }
        public byte Alignment { get; set; }
        public int TemplateDocumentId { get; set; }
        /// <summary>
        /// UserTabOrder is nullable, so a location can have no tab position.
        /// </summary>
        public Nullable<int> UserTabOrder { get; set; }
    
        public virtual SignatureTemplateField SignatureTemplateField { get; set; }
        public virtual SignatureTemplateDocument SignatureTemplateDocument { get; set; }
    }
}
