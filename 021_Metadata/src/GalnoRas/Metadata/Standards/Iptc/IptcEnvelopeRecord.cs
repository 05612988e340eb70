using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Iptc
{
    /// <summary>
    /// Represents envelope record IPTC package data set.
    /// </summary>
    public sealed class IptcEnvelopeRecord : IptcRecord
    {
        /// <summary>
        /// Gets or sets the data format and version number of the Information Interchange Model standard that this systems uses to describe IIM ‘envelope’ and ‘application record’ data, and to describe the contents of the digital data stream. Example - “0” = unspecified “1” = Specified  value of IIM model version
        /// </summary>
        /// <value>
        /// The protocol version.
        /// </value>
        public ushort? ModelVersion
        {
            // The value is stored as an int. The cast back keeps null as null, but outside a
            // checked context an int above 65535 keeps only its low 16 bits, for example 70000
            // reads as 4464.
            get { return (ushort?) GetPropertyValue(IptcEnvelopeRecordDataSet.ModelVersion).ToStruct<int>(); }
            // Widening to int? stores the number under the Integer type, which Parse maps back
            // through its Integer branch. Null stays null rather than becoming 0.
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.ModelVersion, (int?) value); }
        }

        /// <summary>
        /// Gets or sets the code representing one intended destination of the giving object described by the envelope record. Sender-defined parameter. In the event of this data set containing multiple destination values, each value should be considered as an equal ‘recipient’ of the data objects. Format - Standard controlled vocabulary of Alpha-3 coding elements as defined by the United Nations in Country Codes and Country Names for Trade Documents, 1984.
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        public string Destination
        {
            get { return GetPropertyValue(IptcEnvelopeRecordDataSet.Destination).ToClass<string>(); }
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.Destination, value); }
        }

        /// <summary>
        /// Sets the code representing one intended destination of the giving object described by the envelope record. Sender-defined parameter. In the event of this data set containing multiple destination values, each value should be considered as an equal ‘recipient’ of the data objects. Format - Standard controlled vocabulary of Alpha-3 coding elements as defined by the United Nations in Country Codes and Country Names for Trade Documents, 1984.
        /// </summary>
        /// <value>
        /// The destinations.
        /// </value>
        public string[] Destinations
        {
            // This property is write-only. Several destinations are stored as repeated entries of
            // one data set, and the Destination getter returns only the first of them.
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.Destination, value); }
        }

        /// <summary>
        /// Gets or sets this implies a ‘data content interpretation’ capability of the utilizing system:
        /// “0” = no object data “1” = IIM version 1 “2” = IIM version 2 “3” = IIM version 3 “4” = IIM version 4 (IPTC-NAA TR 904)
        /// </summary>
        public ushort? FileFormat
        {
            // The same int storage and ushort narrowing as ModelVersion apply here.
            get { return (ushort?) GetPropertyValue(IptcEnvelopeRecordDataSet.FileFormat).ToStruct<int>(); }
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.FileFormat, (int?) value); }
        }

        /// <summary>
        /// Gets or sets the version number of the file as specified by the data supplier. The File Format and File Format Version values must provide an unambiguous interpretation of the contents of this envelope record, and of any ‘redundant object data’ present. This allows for the possibility of different declared numbering systems. For example, if IIM V.3 declared ‘3’ - then this file contains the content format of IIM v.3.
        /// </summary>
        public ushort? FileFormatVersion
        {
            // The same int storage and ushort narrowing as ModelVersion apply here.
            get { return (ushort?) GetPropertyValue(IptcEnvelopeRecordDataSet.FileFormatVersion).ToStruct<int>(); }
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.FileFormatVersion, (int?) value); }
        }

        /// <summary>
        /// Gets or sets the identification of a service that has created or is utilizing the digital data stream. Each service intending to evoke its own processing must register with the IPTC and IPTC-NAA global registration system and apply for an identification string
        /// </summary>
        public string ServiceIdentifier
        {
            get { return GetPropertyValue(IptcEnvelopeRecordDataSet.ServiceIdentifier).ToClass<string>(); }
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.ServiceIdentifier, value); }
        }

        /// <summary>
        /// Gets or sets the product ID - Each service may structure its use of this parameter as it deems appropriate.
        /// </summary>
        public string ProductID
        {
            get { return GetPropertyValue(IptcEnvelopeRecordDataSet.ProductID).ToClass<string>(); }
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.ProductID, value); }
        }

        /// <summary>
        /// Sets the product ID.
        /// </summary>
        public string[] ProductIds
        {
            // Setting this array replaces the whole ProductID data set. ProductID then reads back
            // only its first element.
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.ProductID, value); }
        }

        /// <summary>
        /// Gets or sets the date that the sender of the material has the objects. This value is entered by the provider.
        /// </summary>
        public DateTime? DateSent
        {
            get { return GetPropertyValue(IptcEnvelopeRecordDataSet.DateSent).ToStruct<DateTime>(); }
            // The nullable value is passed through as is, so null clears the date rather than
            // storing a default.
            set { SetPropertyValue(IptcEnvelopeRecordDataSet.DateSent, value); }
        }




        /// <summary>
        /// Gets the <see cref="IptcDataSet"/> with the specified data set number.
        /// </summary>
        /// <param name="dataSetNumber">The data set number.</param>
        /// <returns>IPTC data set.</returns>
        public IptcDataSet this[IptcEnvelopeRecordDataSet dataSetNumber]
        {
            // Lookup goes through the byte indexer of the base class, keyed by this record's
            // RecordNumber and the enum value narrowed to byte.
            get { return base[(byte) dataSetNumber]; }
        }


        private PropertyValue GetPropertyValue(IptcEnvelopeRecordDataSet dataSetNumber)
        {
            // Returns only the first entry of a repeated data set, or an empty value if the entry
            // list is empty.
            return this.GetFirstValue(IptcDataSet.BuildName(this.RecordNumber, (byte) dataSetNumber));
        }

        private void SetPropertyValue(IptcEnvelopeRecordDataSet dataSetNumber, object value)
        {
            this.SetValue(IptcDataSet.BuildName(this.RecordNumber, (byte) dataSetNumber), value);
        }
    }
}
