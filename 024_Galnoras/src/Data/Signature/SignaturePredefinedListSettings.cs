/*
 * Holds a named list setting: its values packed in one string and the value chosen by default.
 */
namespace Galnoras.Data.Signature
{
    public class SignaturePredefinedListSettings
    {
        public SignaturePredefinedListSettings()
        {

        }

        public string Name { get; set; }

        public string Values { get; set; }

        public string DefaultValue { get; set; }
    }
}
