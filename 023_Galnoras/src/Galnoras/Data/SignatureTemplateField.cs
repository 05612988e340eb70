/*
 * Describes one input field of a template, covering the recipient who fills it, whether it is
 * mandatory, its order, type, validation pattern, default, acceptable values, help texts, group
 * and settings, plus where it appears through its locations.
 */
namespace Galnoras.Data
{
    using System;
    using System.Collections.Generic;
    
    public class SignatureTemplateField
    {
        public SignatureTemplateField()
        {
            // The locations collection starts empty, so a field can exist without being placed on
            // any page.
            this.SignatureTemplateFieldLocations = new HashSet<SignatureTemplateFieldLocation>();
        }
    
        public decimal Id { get; set; }
        public decimal TemplateId { get; set; }
        public decimal RecipientId { get; set; }
        public bool Mandatory { get; set; }
        /// <summary>
        /// Order is a decimal here, while FieldType is an int.
        /// </summary>
        public decimal Order { get; set; }
        public string Name { get; set; }
        public string RegularExpression { get; set; }
        public string Guid { get; set; }
        /// <summary>
        /// SignatureFieldId is nullable, so a field need not point to a signature field.
        /// </summary>
        public Nullable<decimal> SignatureFieldId { get; set; }
        public int FieldType { get; set; }
        public string DefaultValue { get; set; }
        public string AcceptableValues { get; set; }
        public string Tooltip { get; set; }
        public string GuidanceText { get; set; }
        public string GroupName { get; set; }
        public string Settings { get; set; }
    
        public virtual ICollection<SignatureTemplateFieldLocation> SignatureTemplateFieldLocations { get; set; }
        public virtual SignatureTemplateRecipient SignatureTemplateRecipient { get; set; }
        public virtual SignatureTemplate SignatureTemplate { get; set; }
    }
}
