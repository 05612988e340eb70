/*
 * Exposes three read-only text values taken from a map the file specification supplies when the
 * object is built. Each getter finds one nested map under a shared outer key, then reads a single
 * entry from it. Type and Subtype return text entries through CommonHelpers, while Version
 * converts its entry with GetSm and ToString. A missing map, a missing key or a null nested value
 * gives an empty string instead of an exception.
 */
using System;
using DraneZo.Annotations;
using System.Linq;
using System.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents an Encrypted Payload.
    /// </summary>
    public sealed class EncryptedPayload
    {
        /// <summary>
        /// Set once in the constructor and possibly null, so every getter checks it before any
        /// lookup.
        /// </summary>
        private readonly INamedValueMap _trackingObject;

        /// <summary>
        /// Gets the type.
        /// </summary>
        public string Type
        {
            get
            {
                // A present outer key whose value is null still falls through to the empty-string
                // result.
                if (_trackingObject != null && _trackingObject.ContainsKey(StringDecoder2.GetString(1581196397)) &&
                    _trackingObject[StringDecoder2.GetString(1581196397)].getValue() != null)
                {
                    var obj = _trackingObject[StringDecoder2.GetString(1581196397)].getValue();
                    // If the nested map exists but lacks this entry, the getter returns an empty
                    // string.
                    if (obj.ContainsKey(StringDecoder2.GetString(1580725613)))
                    {
                        return CommonHelpers.GetTextEntry(obj, StringDecoder2.GetString(1580725613));
                    }
                }

                return string.Empty;
            }
        }
        
        /// <summary>
        /// Gets the subtype.
        /// </summary>
        public string Subtype
        {
            get
            {
                if (_trackingObject != null && _trackingObject.ContainsKey(StringDecoder2.GetString(1581196397)) &&
                    _trackingObject[StringDecoder2.GetString(1581196397)].getValue() != null)
                {
                    var obj = _trackingObject[StringDecoder2.GetString(1581196397)].getValue();
                    if (obj.ContainsKey(StringDecoder2.GetString(1580230355)))
                    {
                        return CommonHelpers.GetTextEntry(obj, StringDecoder2.GetString(1580230355));
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public string Version
        {
            get
            {
                if (_trackingObject != null && _trackingObject.ContainsKey(StringDecoder2.GetString(1581196397)) &&
                    _trackingObject[StringDecoder2.GetString(1581196397)].getValue() != null)
                {
                    var obj = _trackingObject[StringDecoder2.GetString(1581196397)].getValue();
                    if (obj.ContainsKey(StringDecoder2.GetString(1581236023)))
                    {
                        // Unlike Type and Subtype, this reads the entry with GetSm and ToString,
                        // not CommonHelpers.GetTextEntry.
                        return obj[StringDecoder2.GetString(1581236023)].GetSm().ToString();
                    }
                }

                return string.Empty;
            }
        }
        
        /// <summary>
        /// Represents a predefined payload received from a Usage Rights Signature.
        /// </summary>
        public EncryptedPayload(FileSpecification fileSpecification)
        {
            // fileSpecification must not be null, because getTrackingObject is called on it
            // directly.
            _trackingObject = fileSpecification.getTrackingObject();
        }
    }
}
