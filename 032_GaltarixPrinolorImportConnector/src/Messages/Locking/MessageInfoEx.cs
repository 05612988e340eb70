/*
 * Extends MessageInfo with the LastModified text parsed into a DateTime using the fixed mask
 * yyyyMMddHHmmss. The field constructors stamp LastModified with DateTime.MaxValue in that format,
 * "99991231235959", and set LastModifiedTime to DateTime.MaxValue. The copy constructor copies the
 * fields, parses the text and records whether parsing succeeded. Only the copy constructor can
 * make IsValidDate return true.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Config;
using System.Xml.Serialization;
using System.Globalization;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    public class MessageInfoEx : MessageInfo
    {        
        /// <summary>
        /// XmlIgnore keeps this parsed copy out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public DateTime LastModifiedTime;

        private Boolean _isValidDate;               

        /// <summary>
        /// Leaves LastModifiedTime at DateTime.MinValue, and IsValidDate returns false.
        /// </summary>
        public MessageInfoEx()
        {
        }

        public MessageInfoEx(int connectionId, string transferID, string correlation, int lockStatus)
        {
            base.ConnectionId = connectionId;
            base.TransferID = transferID;
            base.Correlation = correlation;
            base.LockStatus = lockStatus;
            base.LastModified = DateTime.MaxValue.ToString(GetDateFormatMask());
            LastModifiedTime = DateTime.MaxValue;
        }

        // This constructor should be set for connectors capable of locking via Source ID
        public MessageInfoEx(int connectionId, string transferID, string SourcetransferID, string correlation, int lockStatus)
        {
            base.ConnectionId = connectionId;
            base.TransferID = transferID;
            base.SourceTransferID = SourcetransferID;
            base.Correlation = correlation;
            base.LockStatus = lockStatus;
            base.LastModified = DateTime.MaxValue.ToString(GetDateFormatMask());
            LastModifiedTime = DateTime.MaxValue;
        }

        public MessageInfoEx(MessageInfo mi)
        {
            base.ConnectionId = mi.ConnectionId;
            base.TransferID = mi.TransferID;
            base.SourceTransferID = mi.SourceTransferID;
            base.Correlation = mi.Correlation;
            base.LockStatus = mi.LockStatus;
            base.DestinationId = mi.DestinationId;
            if (string.IsNullOrEmpty(mi.LastModified))
            {
                // A null or empty value is replaced by DateTime.MaxValue in the mask format,
                // "99991231235959".
                base.LastModified = DateTime.MaxValue.ToString(GetDateFormatMask());
            }
            else
            {
                base.LastModified = mi.LastModified;
            }
            LastModifiedTime = DateTime.MaxValue;            
   
            DateTime timeStamp = DateTime.MaxValue;
            // Needs exactly fourteen digits, from year down to second, with no separators; the
            // text carries no zone, so AssumeUniversal reads it as UTC. Other text fails and
            // leaves LastModifiedTime at DateTime.MaxValue.
            if (!DateTime.TryParseExact(LastModified, GetDateFormatMask(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out timeStamp))
            {
                _isValidDate = false;
                return;
            }
            else
            {
                _isValidDate = true;
                LastModifiedTime = timeStamp;
            }
        }

        public Boolean IsValidDate()
        {
            return _isValidDate;
        }        

        /// <summary>
        /// Shared by every constructor and by the parse, so written and parsed text use the same
        /// layout.
        /// </summary>
        public static String GetDateFormatMask()
        {
            return "yyyyMMddHHmmss"; 
        }
    }
}
