/*
 * Holds the GUID of an XMP packet header processing instruction and renders it into the header
 * text through a fixed template together with the begin and W5 values. Equality and hashing treat
 * null and empty GUIDs as the same and compare all other GUIDs ignoring case.
 */
using System;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents XMP header packet's XPacket attribute.
    /// </summary>
    public sealed class XmpHeaderPI : IEquatable<XmpHeaderPI>, IXmlValue
    {
        private string guid;

        public XmpHeaderPI(string guid)
        {
            Guid = guid;
        }

        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public string GetXmlValue()
        {
            return string.Format(Values.XmpPiTemplate
                                    , Values.XmpPiBegin
                                    , Values.XmpPiW5
                                    , Guid);
        }

        #region Equals & GetHashCode

        public bool Equals(XmpHeaderPI other)
        {
            if (other == null)
            {
                return false;
            }

            // Covers the same string instance, including the case where both GUIDs are null.
            if (object.ReferenceEquals(Guid, other.Guid))
            {
                return true;
            }

            if (string.IsNullOrEmpty(Guid) && string.IsNullOrEmpty(other.Guid))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(Guid) && !string.IsNullOrEmpty(other.Guid) && Guid.Equals(other.Guid, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            return Equals(other as XmpHeaderPI);
        }

        public override int GetHashCode()
        {
            int result = 13 + Values.XmpPiAttributeId.GetHashCode();
            if (!string.IsNullOrEmpty(Guid))
            {
                // Null and empty add nothing here, so both hash alike, matching Equals, which
                // treats them as equal; lowercasing puts "AB" and "ab" on one hash.
                result += Guid.ToLower().GetHashCode();
            }

            return result;
        }

        #endregion
    }
}
