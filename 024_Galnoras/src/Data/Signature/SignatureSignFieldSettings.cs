/*
 * Describes a field to fill when signing: its type, name, byte data, minimum graphic size, a
 * mandatory flag, and every place it appears.
 */
using System.Collections.Generic;

namespace Galnoras.Data.Signature
{
    public class SignatureSignFieldSettings
    {
        public SignatureSignFieldSettings()
        {
            // Starts empty, so locations can be added at once without a null check.
            Locations = new List<SignatureSignFieldLocationSettings>();
        }

        public SignatureFieldType FieldType { get; set; }

        public string Name { get; set; }
        public byte[] Data { get; set; }
        public int MinGraphSizeW { get; set; }
        public int MinGraphSizeH { get; set; }
        public List<SignatureSignFieldLocationSettings> Locations { get; set; }
        public bool Mandatory { get; set; }
    }
}
