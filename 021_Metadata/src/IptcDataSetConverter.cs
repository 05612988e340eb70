/*
 * Converts between generic Envelope entries and typed IPTC data sets. ConvertDataSet uses the
 * entry's category as the IPTC record and its version as the data-set number, then routes known
 * numbers to short, text or date builders on a shared IptcValueConverter. Unknown records or
 * numbers fall back to a raw data set. ExpandToDataSets and ToDataSetArray go the other way,
 * flattening each data set into Envelope entries. Text is always encoded as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Iptc;

internal sealed partial class IptcDataSetConverter
{
    private readonly IptcValueConverter converter;

    public IptcDataSetConverter(bool raw)
    {
        // UTF-8 is fixed here for all text encoding, while the raw flag only reaches the
        // ByteOrderConverter.
        Encoding enc = new UTF8Encoding();
        ByteOrderConverter byteOrder = new ByteOrderConverter(raw);
        this.converter = new IptcValueConverter(enc, byteOrder);
    }

    public IptcDataSet[] ConvertAll(Envelope[] propertyInfos)
    {
        // A null array throws; the entries themselves are checked inside ConvertDataSet.
        ArgumentGuard.ThrowIfNull(propertyInfos, StringTable.GetTagName(-510363388));

        List<IptcDataSet> iptcDataSets = new List<IptcDataSet>();
        foreach (Envelope info in propertyInfos)
        {
            IptcDataSet dataSet;
            // Any exception while converting one entry falls back to a raw data set, so the result
            // always has one data set per input entry, in input order.
            try
            {
                dataSet = this.ConvertDataSet(info);
            }
            catch
            {
                dataSet = this.converter.CreateRawDataSet(info);
            }
            iptcDataSets.Add(dataSet);
        }
        return iptcDataSets.ToArray();
    }

    public IptcDataSet ConvertDataSet(Envelope propertyInfo)
    {
        ArgumentGuard.ThrowIfNull(propertyInfo, StringTable.GetTagName(-510363369));

        // Only ApplicationRecord and EnvelopeRecord get typed conversion; any other category goes
        // to the raw fallback below.
        IptcRecordType recordType = (IptcRecordType)propertyInfo.GetCategory();
        switch (recordType)
        {
            case IptcRecordType.ApplicationRecord:
                // For these records the version value is read as the data-set number within the
                // record.
                IptcApplicationRecordDataSet iptcApplicationRecordDataSet = (IptcApplicationRecordDataSet)propertyInfo.GetVersion();
                return this.ConvertApplicationRecord(iptcApplicationRecordDataSet, propertyInfo);
            case IptcRecordType.EnvelopeRecord:
                IptcEnvelopeRecordDataSet iptcEnvelopeRecordDataSet = (IptcEnvelopeRecordDataSet)propertyInfo.GetVersion();
                return this.ConvertEnvelopeRecord(iptcEnvelopeRecordDataSet, propertyInfo);
        }

        return this.converter.CreateRawDataSet(propertyInfo);
    }

    public IEnumerable<Envelope> ExpandToDataSets(IptcDataSet dataSet)
    {
        // Returns a lazy enumerable bound to this converter and data set; nothing is expanded
        // until it is enumerated.
        RecordEnumerator enumerator = new RecordEnumerator(-2);
        enumerator.owner = this;
        enumerator.dataSet = dataSet;
        return enumerator;
    }

    public Envelope[] ToDataSetArray(IEnumerable<IptcDataSet> dataSets)
    {
        Envelope[] infos = null;
        List<Envelope> iptcDataSetInfo = new List<Envelope>();
        foreach (IptcDataSet dataSet in dataSets)
        {
            // ToArray forces the lazy expansion, and the entries of each data set are appended in
            // order to one flat list.
            infos = this.ExpandToDataSets(dataSet).ToArray();
            iptcDataSetInfo.AddRange(infos);
        }
        return iptcDataSetInfo.ToArray();
    }

    private IptcDataSet ConvertApplicationRecord(IptcApplicationRecordDataSet dataSetNumber, Envelope source)
    {
        ArgumentGuard.ThrowIfNull(source, StringTable.GetTagName(-510363369));

        switch (dataSetNumber)
        {
            // RecordVersion is the only application data set built as a short value.
            case IptcApplicationRecordDataSet.RecordVersion:
                return this.converter.CreateShortDataSet(source);
            // These data sets, along with OriginatingProgram and ReferenceService below, are built
            // as text.
            case IptcApplicationRecordDataSet.Category:
            case IptcApplicationRecordDataSet.FixtureIdentifier:
            case IptcApplicationRecordDataSet.Keywords:
            case IptcApplicationRecordDataSet.ContentLocationCode:
            case IptcApplicationRecordDataSet.ContentLocationName:
            case IptcApplicationRecordDataSet.ProgramVersion:
            case IptcApplicationRecordDataSet.Byline:
            case IptcApplicationRecordDataSet.BylineTitle:
            case IptcApplicationRecordDataSet.City:
            case IptcApplicationRecordDataSet.SubLocation:
            case IptcApplicationRecordDataSet.ProvinceState:
            case IptcApplicationRecordDataSet.PrimaryLocationCode:
            case IptcApplicationRecordDataSet.PrimaryLocationName:
            case IptcApplicationRecordDataSet.Headline:
            case IptcApplicationRecordDataSet.Credit:
            case IptcApplicationRecordDataSet.Source:
            case IptcApplicationRecordDataSet.CopyrightNotice:
            case IptcApplicationRecordDataSet.Contact:
            case IptcApplicationRecordDataSet.CaptionAbstract:
            case IptcApplicationRecordDataSet.WriterEditor:
                return this.converter.CreateTextDataSet(source);
            // These five date data sets are built through the date builder.
            case IptcApplicationRecordDataSet.ReleaseDate:
            case IptcApplicationRecordDataSet.ExpirationDate:
            case IptcApplicationRecordDataSet.ReferenceDate:
            case IptcApplicationRecordDataSet.DateCreated:
            case IptcApplicationRecordDataSet.DigitalCreationDate:
                return this.converter.CreateDateDataSet(source);
            case IptcApplicationRecordDataSet.OriginatingProgram:
            case IptcApplicationRecordDataSet.ReferenceService:
                return this.converter.CreateTextDataSet(source);
        }

        // Data-set numbers not listed above are kept as raw data sets.
        return this.converter.CreateRawDataSet(source);
    }

    private IptcDataSet ConvertEnvelopeRecord(IptcEnvelopeRecordDataSet dataSetNumber, Envelope source)
    {
        ArgumentGuard.ThrowIfNull(source, StringTable.GetTagName(-510363369));

        // These five envelope data sets are built as short values; the remaining known ones are
        // handled by the checks that follow.
        if (dataSetNumber == IptcEnvelopeRecordDataSet.ArmIdentifier || dataSetNumber == IptcEnvelopeRecordDataSet.ArmVersion
            || dataSetNumber == IptcEnvelopeRecordDataSet.ModelVersion || dataSetNumber == IptcEnvelopeRecordDataSet.FileFormat
            || dataSetNumber == IptcEnvelopeRecordDataSet.FileFormatVersion)
            return this.converter.CreateShortDataSet(source);

        switch (dataSetNumber)
        {
            case IptcEnvelopeRecordDataSet.Destination:
            case IptcEnvelopeRecordDataSet.ServiceIdentifier:
            case IptcEnvelopeRecordDataSet.ProductID:
                return this.converter.CreateTextDataSet(source);
        }

        // DateSent is the only envelope data set built as a date; everything unmatched becomes
        // raw.
        if (dataSetNumber == IptcEnvelopeRecordDataSet.DateSent)
            return this.converter.CreateDateDataSet(source);

        return this.converter.CreateRawDataSet(source);
    }

    /// <summary>
    /// Encodes a property value into IPTC bytes: a null reference or null value gives an empty
    /// array, and the result depends on the value's type.
    /// </summary>
    private byte[] ConvertPropertyValue(PropertyValue value)
    {
        byte[] numArray = new byte[0];
        if (value != null)
        {
            if (!value.IsNullValue())
            {
                MetadataPropertyType type = value.Type;
                switch (type)
                {
                    case MetadataPropertyType.DateTime:
                        DateTime? self = value.ToStruct<DateTime>();
                        if (self.HasValue)
                            numArray = this.converter.EncodeDate(self.Value);
                        break;
                    case MetadataPropertyType.Integer:
                        // The int is cast to ushort, which in an unchecked context keeps only the
                        // low 16 bits, so 70000 becomes 4464.
                        int? uint16 = value.ToStruct<int>();
                        if (uint16.HasValue)
                            numArray = this.converter.EncodeUShort((ushort)uint16.Value);
                        break;
                    case MetadataPropertyType.String:
                        numArray = this.converter.EncodeText(value.ToString());
                        break;
                    default:
                        // Only ByteArray passes through unchanged; any type with no case of its
                        // own throws, with the type name appended to the message.
                        if (type != MetadataPropertyType.ByteArray)
                            throw new InvalidOperationException(StringTable.GetTagName(-510363417) + value.Type.ToString());
                        numArray = value.ToArray<byte>();
                        break;
                    // Boolean and TimeSpan cannot be encoded and always throw.
                    case MetadataPropertyType.Boolean:
                    case MetadataPropertyType.TimeSpan:
                        throw new InvalidOperationException(StringTable.GetTagName(-510363417) + value.Type.ToString());
                }
            }
        }
        return numArray;
    }
}
