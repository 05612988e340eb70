/*
 * Turns a parsed list of ASF/WMV header records into one AsfPackage. The constructor reorders the
 * shared record list so that the item-list record and then the item-array block come last.
 * BuildPackage then walks the list once and sends each record, by the identifier from
 * SetInitialLength(), to a Process method. Those methods set file properties directly on the
 * package and fill three private lists for streams, descriptors and codecs. Later records add data
 * to stream entries created by earlier ones, which is why the order matters, and the lists are
 * copied into the package only at the end.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Video;

/// <summary>
/// Builds ASF-package from ASF/WMV metadata.
/// </summary>
internal sealed class AsfPackageBuilder
{
    /// <summary>
    /// Kept by reference, so the reordering done in the constructor also changes the caller's list,
    /// and FindTextValue sees the same order.
    /// </summary>
    private readonly List<SizedBinaryRecord> records;
    private readonly AsfPackage package = new AsfPackage();
    /// <summary>
    /// Filled by ProcessStreamProperties, then looked up by stream number to add extended data and
    /// bitrates; entries are changed in place after being added.
    /// </summary>
    private readonly List<AsfBaseStreamProperty> streamProperties = new List<AsfBaseStreamProperty>();
    private readonly List<AsfBaseDescriptor> descriptors = new List<AsfBaseDescriptor>();
    private readonly List<AsfCodec> codecs = new List<AsfCodec>();

    public AsfPackageBuilder(List<SizedBinaryRecord> records)
    {
        this.records = records;

        // The order of these two calls matters: the item list goes to the end first and the item
        // array block after it. This gives stream records, then the item list, then the item array
        // block. Extended stream data can then find streams already added, and the block's
        // bitrates are set last, overwriting average bitrates set from the item list for the same
        // stream.
        MoveToEnd(records, ItemListRecord.formatId);
        MoveToEnd(records, ItemArrayBlock.BlockIdentifier);
    }

    /// <summary>
    /// Builds ASF-package from ASF/WMV metadata.
    /// </summary>
    /// <returns>Asf package.</returns>
    public AsfPackage BuildPackage()
    {
        // One pass in list order; a record whose identifier matches no branch is skipped. The
        // lists are fields that are never cleared, so a second call would append every stream,
        // descriptor and codec again to the same package object.
        foreach (SizedBinaryRecord vertedItem in this.records)
        {
            // Each branch casts after comparing identifiers, so a record carrying one of these
            // identifiers must be the matching type or the cast throws InvalidCastException. With
            // several file-properties records, the last one's values win.
            if (vertedItem.SetInitialLength() == AsfFilePropertiesObject.ObjectId)
            {
                var optimizedHeader = (AsfFilePropertiesObject) vertedItem;
                this.ProcessFileProperties(optimizedHeader);
            }
            else if (vertedItem.SetInitialLength() == AsfStreamProperties.StreamObjectId)
            {
                var streamProperty = (AsfStreamProperties) vertedItem;
                this.ProcessStreamProperties(streamProperty);
            }
            else if (vertedItem.SetInitialLength() == ItemListRecord.formatId)
            {
                var descriptionRecord = (ItemListRecord) vertedItem;
                this.ProcessItemList(descriptionRecord);
            }
            else if (vertedItem.SetInitialLength() == ItemList.TypeId)
            {
                var codecList = (ItemList) vertedItem;
                this.ProcessCodecList(codecList);
            }
            else if (vertedItem.SetInitialLength() == ContainerHeader.FormatIdentifier)
            {
                var separatedAttribute = (ContainerHeader) vertedItem;
                this.ProcessContainerHeader(separatedAttribute);
            }
            else if (vertedItem.SetInitialLength() == RecordSet.SignatureGuid)
            {
                var multivaluedAttribute = (RecordSet) vertedItem;
                this.ProcessRecordSet(multivaluedAttribute);
            }
            else if (vertedItem.SetInitialLength() == ItemArrayBlock.BlockIdentifier)
            {
                var additionalAttribute = (ItemArrayBlock) vertedItem;
                this.ProcessItemArrayBlock(additionalAttribute);
            }
        }

        // The arrays are taken after the whole pass, so data that later records added to the
        // stream objects is already present.
        this.package.SetStreamProperties(this.streamProperties.ToArray());
        this.package.SetMetadataDescriptors(this.descriptors.ToArray());
        this.package.SetCodecInformation(this.codecs.ToArray());
        return this.package;
    }

    /// <summary>
    /// Gets the text value.
    /// </summary>
    /// <returns>Text value.</returns>
    public string FindTextValue()
    {
        // Returns the text of the first TextItem in the possibly reordered list, or null when
        // there is none; it does not depend on BuildPackage having run.
        foreach (SizedBinaryRecord vertedItem in this.records)
        {
            if (vertedItem.SetInitialLength() == TextItem.TypeGuid)
            {
                return ((TextItem) vertedItem).GetText();
            }
        }

        return null;
    }

    /// <summary>
    /// Moves specified item to end of list.
    /// </summary>
    /// <param name="items">Metadata items.</param>
    /// <param name="identifier">Identifier to move.</param>
    private static void MoveToEnd(List<SizedBinaryRecord> items, Guid identifier)
    {
        // Find returns only the first record with this identifier, so any further records with the
        // same identifier keep their place; when none is found the list is unchanged.
        SizedBinaryRecord object2remove = items.Find(c => c.SetInitialLength() == identifier);
        if (object2remove != null)
        {
            items.Remove(object2remove);
            items.Add(object2remove);
        }
    }

    /// <summary>
    /// Gets string by index in array.
    /// </summary>
    /// <param name="values">Array.</param>
    /// <param name="index">Index.</param>
    /// <returns>String.</returns>
    private static string GetLanguage(string[] values, uint index)
    {
        // The bounds check turns an out-of-range index into null instead of an exception: with
        // values {"en-us", "fr"}, index 1 gives "fr" and index 2 gives null.
        return index < values.Length ? values[index] : null;
    }

    /// <summary>
    /// Processes header.
    /// </summary>
    /// <param name="header">Header.</param>
    private void ProcessFileProperties(AsfFilePropertiesObject header)
    {
        this.package.SetFileID(header.FileId());
        this.package.SetCreationDate(header.CreationDate());
        this.package.SetFlags(header.FilePropertyFlags());
    }

    /// <summary>
    /// Processes stream property.
    /// </summary>
    /// <param name="streamProperty">Stream property.</param>
    private void ProcessStreamProperties(AsfStreamProperties streamProperty)
    {
        AsfBaseStreamProperty baseStream;
        // Only audio and video extensions produce an entry; any other stream type reaches the
        // default branch, and the record is dropped without adding anything.
        switch (streamProperty.Extension().StreamType())
        {
            case AsfStreamType.Audio:
            {
                var sp = (AsfAudioStreamProperties) streamProperty.Extension();
                AsfAudioStreamProperty audioStream = new AsfAudioStreamProperty();
                audioStream.SetFormatTag(sp.FormatTag());
                audioStream.SetChannels(sp.ChannelCount());
                audioStream.SetSamplesPerSecond(sp.SampleRate());
                audioStream.SetBitsPerSample(sp.BitsPerSample());

                baseStream = audioStream;
                break;
            }

            case AsfStreamType.Video:
            {
                var videoStreamProperty = (VideoInfo) streamProperty.Extension();
                AsfVideoStreamProperty videoStream = new AsfVideoStreamProperty();
                // A zero width or height in the video info falls back to the format data: width 0
                // with a format-data width of 640 yields 640, while a width of 320 yields 320
                // whatever the format data holds.
                videoStream.SetImageWidth(videoStreamProperty.GetImageWidth() != 0 ? videoStreamProperty.GetImageWidth() : videoStreamProperty.GetFormatData().GetWidth());
                videoStream.SetImageHeight(videoStreamProperty.GetImageHeight() != 0 ? videoStreamProperty.GetImageHeight() : videoStreamProperty.GetFormatData().GetHeight());
                videoStream.SetCompression((uint) videoStreamProperty.GetFormatData().GetCompressionId());
                videoStream.SetBitsPerPixels(videoStreamProperty.GetFormatData().GetBitsPerPixel());

                baseStream = videoStream;
                break;
            }

            default:
                return;
        }

        baseStream.SetStreamType(streamProperty.Extension().StreamType());
        // The value from ErrorCorrection() is cast to byte, so only its low eight bits are kept as
        // the stream number that ProcessExtendedStream and ProcessItemArrayBlock later compare
        // against.
        baseStream.SetStreamNumber((byte) streamProperty.ErrorCorrection());
        this.streamProperties.Add(baseStream);
    }

    /// <summary>
    /// Processes description record.
    /// </summary>
    /// <param name="record">Description record.</param>
    private void ProcessItemList(ItemListRecord record)
    {
        // Starts empty so that, without a language list, every lookup through GetLanguage returns
        // null.
        string[] rfc1766 = new string[] { };

        // The first pass only locates the language list, and the first match wins. This makes the
        // list known before any descriptor or extended stream refers to it by index, wherever the
        // list sits among the items.
        foreach (BinaryObject vertedItem in record.Items())
        {
            if (((SizedBinaryRecord) vertedItem).SetInitialLength() == LanguageList.TypeGuid)
            {
                var languageList = (LanguageList) vertedItem;
                rfc1766 = languageList.GetEntries();
                break;
            }
        }

        // In the second pass, EntryTable descriptors are processed without the language list,
        // while CountedItemList descriptors receive it.
        foreach (BinaryObject vertedItem in record.Items())
        {
            if (((SizedBinaryRecord) vertedItem).SetInitialLength() == ExtendedStreamRecord.ObjectGuid)
            {
                var extendedStreamProperty = (ExtendedStreamRecord) vertedItem;
                this.ProcessExtendedStream(extendedStreamProperty, rfc1766);
            }
            else if (((SizedBinaryRecord) vertedItem).SetInitialLength() == EntryTable.ClassGuid)
            {
                var codecEntry = (EntryTable) vertedItem;
                this.ProcessDescriptors(codecEntry.GetItems(), null);
            }
            else if (((SizedBinaryRecord) vertedItem).SetInitialLength() == CountedItemList.ClassIdentifier)
            {
                var headerExtension = (CountedItemList) vertedItem;
                this.ProcessDescriptors(headerExtension.GetEntries(), rfc1766);
            }
        }
    }

    /// <summary>
    /// Processes codec list.
    /// </summary>
    /// <param name="codecList">Codec list.</param>
    private void ProcessCodecList(ItemList codecList)
    {
        // Each entry is cast to AsfCodecInfo by the foreach, which throws for any other type;
        // codecs are appended in list order.
        foreach (AsfCodecInfo vertedItem in codecList.Items())
        {
            AsfCodec codec = new AsfCodec();
            codec.SetName(vertedItem.GetCodecName());
            codec.SetCodecType(vertedItem.GetCodecType());
            codec.SetDescription(vertedItem.GetDescription());
            codec.SetInformation(vertedItem.GetCodecInfo());

            this.codecs.Add(codec);
        }
    }

    /// <summary>
    /// Processes separated attribute.
    /// </summary>
    /// <param name="header">Separated attribute.</param>
    private void ProcessContainerHeader(ContainerHeader header)
    {
        // Five Unicode descriptors are always added in this fixed order, one per header value,
        // whatever those values hold.
        this.descriptors.Add(new AsfContentDescriptor(StringTable.GetTagName(-510282983), AsfDescriptorType.Unicode, header.GetFirstValue()));
        this.descriptors.Add(new AsfContentDescriptor("WM/DeprecatedDirector", AsfDescriptorType.Unicode, header.GetSecondValue()));
        this.descriptors.Add(new AsfContentDescriptor("WM/SubTitleDescription", AsfDescriptorType.Unicode, header.GetThirdValue()));
        this.descriptors.Add(new AsfContentDescriptor("WM/Character", AsfDescriptorType.Unicode, header.GetFourthValue()));
        this.descriptors.Add(new AsfContentDescriptor("WM/Track", AsfDescriptorType.Unicode, header.GetFifthValue()));
    }

    /// <summary>
    /// Processes multivalued attribute.
    /// </summary>
    /// <param name="recordSet">Multivalued attribute.</param>
    private void ProcessRecordSet(RecordSet recordSet)
    {
        DescriptorBase[] attrs = recordSet.GetItems();
        // Handled like EntryTable entries: no language list is passed.
        this.ProcessDescriptors(attrs, null);
    }

    /// <summary>
    /// Processes additional attribute.
    /// </summary>
    /// <param name="block">Additional attribute.</param>
    private void ProcessItemArrayBlock(ItemArrayBlock block)
    {
        // For every entry, each stream whose number equals GetCategory() gets its average bitrate
        // from GetLength(), and entries that match no stream are ignored. Because this block is
        // moved to the end, these values overwrite those set in ProcessExtendedStream.
        foreach (TagHeader additionalAttribute in block.Items())
        {
            foreach (AsfBaseStreamProperty baseStream in this.streamProperties)
            {
                if (baseStream.StreamNumber == additionalAttribute.GetCategory())
                {
                    baseStream.SetAverageBitrate(additionalAttribute.GetLength());
                }
            }
        }
    }

    /// <summary>
    /// Processes extended stream property.
    /// </summary>
    /// <param name="extendedStreamProperty">Extended stream property.</param>
    /// <param name="rfc1766">RFC1766.</param>
    private void ProcessExtendedStream(ExtendedStreamRecord extendedStreamProperty, string[] rfc1766)
    {
        // Only the first stream with a matching number is updated. If no audio or video stream
        // with that number was added earlier, the extended data is discarded.
        AsfBaseStreamProperty baseStream = this.streamProperties.Find(p => p.StreamNumber == extendedStreamProperty.GetStreamNumber());
        if (baseStream == null)
        {
            return;
        }

        baseStream.SetStartTime(extendedStreamProperty.GetFirstTimestamp());
        baseStream.SetEndTime(extendedStreamProperty.GetSecondTimestamp());
        baseStream.SetBitrate(extendedStreamProperty.GetFirstRate());
        baseStream.SetAlternateBitrate(extendedStreamProperty.GetAlternateRate());
        baseStream.SetFlags(extendedStreamProperty.GetFlags());
        // The index selects from the language list found in ProcessItemList; an index past its end
        // gives null.
        baseStream.SetLanguage(GetLanguage(rfc1766, (uint) extendedStreamProperty.GetLanguageIndex()));
        baseStream.SetAverageBitrate(extendedStreamProperty.GetFrameTime());
    }

    /// <summary>
    /// Processes multivalued attribute.
    /// </summary>
    /// <param name="items">Multivalued attribute.</param>
    /// <param name="rfc1766">RFC1766.</param>
    private void ProcessDescriptors(DescriptorBase[] items, string[] rfc1766)
    {
        foreach (DescriptorBase attr in items)
        {
            this.ProcessDescriptor(attr, rfc1766);
        }
    }

    /// <summary>
    /// Processes attribute.
    /// </summary>
    /// <param name="descriptor">Attribute.</param>
    /// <param name="rfc1766">RFC1766.</param>
    private void ProcessDescriptor(DescriptorBase descriptor, string[] rfc1766)
    {
        // The type tests run in this order and the first match wins; a descriptor of none of the
        // three types is skipped without error.
        AsfDescriptorRecord contentDescriptor = descriptor as AsfDescriptorRecord;
        if (contentDescriptor != null)
        {
            this.descriptors.Add(new AsfContentDescriptor(contentDescriptor));
            return;
        }

        MetadataDescriptorSource metadataDescriptor = descriptor as MetadataDescriptorSource;
        if (metadataDescriptor != null)
        {
            // Only this descriptor kind gets a language, resolved through its index; the other two
            // kinds get none.
            string language = GetLanguage(rfc1766, (uint) metadataDescriptor.GetLanguageIndex());
            this.descriptors.Add(new AsfMetadataDescriptor(metadataDescriptor, language));
            return;
        }

        AsfDescriptor metadataLibraryData = descriptor as AsfDescriptor;
        if (metadataLibraryData != null)
        {
            this.descriptors.Add(new AsfMetadataDescriptor(metadataLibraryData, null));
        }
    }
}
