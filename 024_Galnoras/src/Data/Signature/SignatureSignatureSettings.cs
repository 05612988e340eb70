/*
 * Holds one person's signature details: name, company, position, first and last name, typed
 * initials, plus signature and initials data as strings.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureSignatureSettings
    {
        public SignatureSignatureSettings() { }

        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string Position { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string TextInitials { get; set; }
        public string SignatureData { get; set; }
        public string InitialsData { get; set; }
    }
}
