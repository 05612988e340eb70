/*
 * Adds to a template field's placement its name, order, pattern, allowed and default values, help
 * texts, group, numeric type and settings string.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureTemplateFieldSettings : SignatureTemplateFieldLocationSettings
    {
        public string Name { get; set; }
        /// <summary>
        /// Defaults to true, so a new field is required unless it is cleared.
        /// </summary>
        public bool Mandatory { get; set; } = true;
        public int Order { get; set; }
        public string RegularExpression { get; set; }
        public string AcceptableValues { get; set; }
        public string DefaultValue { get; set; }
        public string Tooltip { get; set; }
        public string GuidanceText { get; set; }
        public string GroupName { get; set; }
        public int FieldType { get; set; }
        public string Settings { get; set; }
    }
}
