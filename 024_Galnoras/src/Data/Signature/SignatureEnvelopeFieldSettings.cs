/*
 * Adds to an envelope field's location settings its name, order, validation and value text, help
 * text, group, type code and two flags. Only the constructor holds logic: it turns on Mandatory
 * and LockDuringSign, so a new field is mandatory and locked unless a caller clears them.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureEnvelopeFieldSettings : SignatureEnvelopeFieldLocationSettings
    {
        private string name;
        private bool mandatory;
        /// <summary>
        /// Order is a plain int starting at 0. Nothing here keeps orders unique or contiguous
        /// across fields.
        /// </summary>
        private int order;
        /// <summary>
        /// The regular expression and acceptable values are stored as text only. No pattern is
        /// compiled or checked here.
        /// </summary>
        private string regularExpression;
        private string acceptableValues;
        /// <summary>
        /// Settings is a free-form string that this class does not parse.
        /// </summary>
        private string settings;
        private string defaultValue;
        private string tooltip;
        private string guidanceText;
        private string groupName;
        /// <summary>
        /// FieldType is a raw int code with no mapping in this class.
        /// </summary>
        private int fieldType;
        private bool lockDuringSign;

        /// <summary>
        /// Sets the two flags through their properties rather than the fields, with the same
        /// outcome because the setters only assign. By contrast, SignatureFormFieldSettings
        /// defaults only Mandatory to true, through a field initializer, and has no LockDuringSign.
        /// </summary>
        public SignatureEnvelopeFieldSettings()
        {
            this.LockDuringSign = true;
            this.Mandatory = true;
        }

        public string Name
        {
            get
            { 
                return name; 
            }
            set 
            { 
                name = value; 
            }
        }

        public bool Mandatory
        {
            get
            { 
                return mandatory; 
            }
            set 
            { 
                mandatory = value; 
            }
        }

        public int Order
        {
            get
            { 
                return order; 
            }
            set 
            { 
                order = value; 
            }
        }

        public string RegularExpression
        {
            get
            { 
                return regularExpression; 
            }
            set 
            { 
                regularExpression = value; 
            }
        }

        public string AcceptableValues
        {
            get
            { 
                return acceptableValues; 
            }
            set 
            { 
                acceptableValues = value; 
            }
        }

        public string DefaultValue
        {
            get
            { 
                return defaultValue; 
            }
            set 
            { 
                defaultValue = value; 
            }
        }

        public string Tooltip
        {
            get
            { 
                return tooltip; 
            }
            set 
            { 
                tooltip = value; 
            }
        }

        public string GuidanceText
        {
            get
            { 
                return guidanceText; 
            }
            set 
            { 
                guidanceText = value; 
            }
        }

        public string GroupName
        {
            get
            { 
                return groupName; 
            }
            set 
            { 
                groupName = value; 
            }
        }

        public int FieldType
        {
            get
            { 
                return fieldType; 
            }
            set 
            { 
                fieldType = value; 
            }
        }

        public string Settings

        {
            get
            { 
                return settings; 
            }
            set 
            { 
                settings = value; 
            }
        }

        public bool LockDuringSign
        {
            get
            { 
                return lockDuringSign; 
            }
            set 
            { 
                lockDuringSign = value; 
            }
        }
    }
}
