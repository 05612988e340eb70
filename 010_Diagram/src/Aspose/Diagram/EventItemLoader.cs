/*
 * Builds EventItem objects from its context's child records and adds them to the given collection.
 * Each child of the EventItem record type with at least 8 bytes of data is decoded: ID at byte 0,
 * event code at 4, action at 6 and flags at 7, then a target string at 8 and an optional argument
 * string after it. The offset passed to the constructor decides which string reader decodes the
 * two strings.
 */
using System;
using Aspose.Diagram;

namespace Aspose.Diagram
{
    /// 
    /// Loads the EventItems held in the record data into the EventItemCollection.
    /// 
    internal sealed class EventItemLoader : ExecutableStep
	{
        private EventItemCollection _seeItemColl;
        /// <summary>
        /// Value 6 selects null-terminated string reading; any other value selects
        /// ReadUnicodeStringFrom.
        /// </summary>
        private int _offSet;
        /// 
        /// Constructor method for 
        /// 
        /// ITEM collection
        /// feature is used to know who I am.
        /// To supply the Offset information.
        public EventItemLoader(Aspose.Diagram.EventItemCollection item_coll, RecordNode feature, int Offset)
            : base(item_coll.adrg(), feature)
        {
            _seeItemColl = item_coll; 
            _offSet = Offset;

        }


        protected override void Execute2()
        {
            
            EventItem item;
            byte[] _site_data;
            foreach (RecordNode id in this.GetContext().GetChildren())
            {
                if (id.GetReader() != null)
                {
                    _site_data = id.GetReader().oip();
                    if (id.GetTypedHeader() == VisioStreamRecord.EventItem && id.GetReader().oip().Length >= 8)
                    {
                        item = new EventItem(_seeItemColl.adrg());
                        item.ID = BinaryConverter.ReadInt32(_site_data, 0);
                        item.Action = (byte)_site_data[6];
                        item.EventCode = BinaryConverter.ReadInt16(_site_data, 4);
                        int _item_enabled = (int)_site_data[7];
                        // The high bit of byte 7 set means disabled; e.g. 0x80 gives False and
                        // 0x00 gives True.
                        item.Enabled = ((_item_enabled & 0x80) == 0) ? BOOL.True : BOOL.False;
                        if (_offSet == 6)
                        {
                            item.Target = BinaryConverter.ReadNullTerminatedString(_site_data, 8);
                            // The argument string starts after the target's characters and
                            // terminator at 2 bytes each; e.g. a 5-character target puts it at 8 +
                            // 12 = 20, and it is read only if the data runs past that point.
                            if (_site_data.Length > 8 + (item.Target.Length + 1) * 2)
                                item.TargetArgs = BinaryConverter.ReadNullTerminatedString(_site_data, 8 + (item.Target.Length + 1) * 2);
                        }
                        else
                        {
                            item.Target = BinaryConverter.ReadUnicodeStringFrom(_site_data, 8);
                            if (_site_data.Length > 8 + (item.Target.Length + 1) * 2)
                                item.TargetArgs = BinaryConverter.ReadUnicodeStringFrom(_site_data, 8 + (item.Target.Length + 1) * 2);
                        }
                        _seeItemColl.Add(item);
                    }
                }
            }
        }
    }
}
