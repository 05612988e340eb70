/*
 * Pairs a Document with a name that StringCodec always stores in hex-encoded form.
 */
using System;

namespace DraneZo.AI
{
    public class PdfDocument
    {
        private string name;
        private Document document;
        public string Name 
        {
            get
            {
                // An unset name is generated and encoded once, then cached, so repeated reads
                // return the same value.
                if (String.IsNullOrEmpty(name))
                    name = StringCodec.StringToHexString(StringCodec.GenerateUniqueNameFromScheme(name));
                return name; 
            }
            set
            {
                // Null or empty assignments are ignored, which keeps any earlier name.
                if (String.IsNullOrEmpty(value))
                    return;
                
                name = StringCodec.StringToHexString(value);
            }
        }
        public Document Document { get => document; set => document = value; }
    }
}
