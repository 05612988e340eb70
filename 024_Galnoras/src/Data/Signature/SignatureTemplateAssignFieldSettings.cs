/*
 * Pairs a current and a new recipient id, both strings, for reassigning a template field.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureTemplateAssignFieldSettings
    {
        public SignatureTemplateAssignFieldSettings() { }

        public string CurrentRecipientId { get; set; }
        public string NewRecipientId { get; set; }
    }
}
