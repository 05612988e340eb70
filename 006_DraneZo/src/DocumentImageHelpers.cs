/*
 * Builds picture blocks for a TextBoxWriter from images stored in a binary document. One
 * AppendPictureShape overload finds the shape through a FileRecord property index and
 * FindNthLinkedShape. The other follows a picture offset in character properties to a frame in the
 * package stream. Both size the block from bounds divided by 20, then either embed the image as
 * base64 in a RouteInfo when no ContentSink is given, or hand the raw bytes to the sink and record
 * what it returns.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;

internal sealed class DocumentImageHelpers
{
    /// <summary>
    /// A fixed culture, so numbers written into the style string format the same regardless of the
    /// current thread culture.
    /// </summary>
    internal static CultureInfo Culture = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624));

    /// <summary>
    /// Returns true as soon as any of the five property lists holds a property whose cjcs() value
    /// is 192; a null list is skipped.
    /// </summary>
    private static bool HasTextEffect(FileRecord record)
    {
        if (record.GetAttributes() != null)
        {
            foreach (TimedRecord property in record.GetAttributes().bmda().bdka())
            {
                if (property.GetOptions().cjcs() == 192)
                {
                    return true;
                }
            }
        }
        if (record.GetTimestamps() != null)
        {
            foreach (TimedRecord property in record.GetTimestamps().cpap().bdka())
            {
                if (property.GetOptions().cjcs() == 192)
                {
                    return true;
                }
            }
        }
        if (record.GetTrailer() != null)
        {
            foreach (TimedRecord property in record.GetTrailer().cpap().bdka())
            {
                if (property.GetOptions().cjcs() == 192)
                {
                    return true;
                }
            }
        }
        if (record.GetLabels() != null)
        {
            foreach (TimedRecord property in record.GetLabels().bwlw().bdka())
            {
                if (property.GetOptions().cjcs() == 192)
                {
                    return true;
                }
            }
        }
        if (record.GetFooter() != null)
        {
            foreach (TimedRecord property in record.GetFooter().bwlw().bdka())
            {
                if (property.GetOptions().cjcs() == 192)
                {
                    return true;
                }
            }
        }
        return false;
    }

    internal static void ClearCache()
    {
    }

    /// <summary>
    /// Numbers shapes in child order, counting each shape in an Extension chain as its own index.
    /// For children A (extended by B) and C, index 0 is A, 1 is B and 2 is C. Children that are not
    /// KeyedPacket take no index, and null means the index is past the end.
    /// </summary>
    internal static KeyedPacket FindNthLinkedShape(BinaryFormatHandler handler, int index)
    {
        KeyedPacket shape = null;
        int count = 0;
        foreach (BlockReader reader in handler.GetChildren())
        {
            shape = reader.GetChild() as KeyedPacket;
            if (shape == null)
            {
                continue;
            }
            if (count == index)
            {
                return shape;
            }
            while (shape.Extension() != null)
            {
                count++;
                shape = shape.Extension().GetChild() as KeyedPacket;
                if (count == index)
                {
                    return shape;
                }
            }
            count++;
        }
        return null;
    }

    internal static void AppendPictureShape(DocumentSession session, PageFrameRecord frame, object item, TextBoxWriter writer, ContentSink sink)
    {
        // Anything other than a FileRecord produces no block.
        if (!(item is FileRecord record))
        {
            return;
        }
        BinaryFormatHandler handler = session.GetStyleTable().eawd.anjl().dssa();
        int index = -1;
        if (record.GetAttributes() != null)
        {
            foreach (TimedRecord property in record.GetAttributes().bmda().bdka())
            {
                if (property.GetOptions().cjcs() != 260)
                {
                    continue;
                }
                // The last property with cjcs() 260 wins; its one-based timestamp becomes a
                // zero-based index, so 3 selects shape 2.
                index = (int)property.GetTimestamp() - 1;
            }
        }
        // Without such a property, or with no matching shape, nothing is added.
        if (index == -1)
        {
            return;
        }
        KeyedPacket shape = FindNthLinkedShape(handler, index);
        if (shape == null)
        {
            return;
        }
        ReportBlock block = new ReportBlock();
        mbj header = new mbj();
        block.SetHeader(header);
        StringBuilder style = new StringBuilder();
        // The four bound values go to FromLTRB as left, top, right and bottom. The width below is
        // therefore right minus left divided by 20, so left 1440 and right 4320 give 144.
        block.SetBounds(RectangleF.FromLTRB((float)frame.GetBounds().gwae(), (float)frame.GetBounds().gwag(), (float)frame.GetBounds().gwai(), (float)frame.GetBounds().gwak()));
        string width = Convert.ToString((frame.GetBounds().gwai() - frame.GetBounds().gwae()) / 20f, Culture);
        string height = Convert.ToString((frame.GetBounds().gwak() - frame.GetBounds().gwag()) / 20f, Culture);
        header.doyw(StringDecoder2.GetString(1580726515) + index);
        MetadataProvider2 metadata = new MetadataProvider2();
        header.doyu(metadata);
        // Without a sink the image travels as base64 text; missing data returns before the block
        // is added, so no empty picture is appended.
        if (sink == null)
        {
            GetImageData(session, shape, out string imageData, out BlipType blipType);
            if (imageData == null || imageData.Length == 0)
            {
                return;
            }
            RouteInfo route = new RouteInfo();
            block.SetContext(route);
            route.SetToken(imageData);
            route.SetPath(StringDecoder2.GetString(1580726406));
            metadata.SetLabel(string.Format(StringDecoder2.GetString(1580726423), header.doyv(), GetExtension(blipType)));
            route.SetHost(metadata.GetLabel());
        }
        else
        {
            // With a sink, the style also carries the left and top positions divided by 20, and
            // the image bytes go to the sink, whose return value is stored as the description.
            style.Append(StringDecoder2.GetString(1580726460)).Append(StringDecoder2.GetString(1580727116));
            style.Append(StringDecoder2.GetString(1580727132)).Append(Convert.ToString(frame.GetBounds().gwae() / 20f, Culture)).Append(StringDecoder2.GetString(1580727145));
            style.Append(StringDecoder2.GetString(1580727139)).Append(Convert.ToString(frame.GetBounds().gwag() / 20f, Culture)).Append(StringDecoder2.GetString(1580727145));
            byte[] imageBytes = GetImageBytes(session, shape, out BlipType blipType);
            header.doyt().SetDescription(sink.AddImagePart(imageBytes, blipType));
        }
        // The negated frame sequence number and the size are written in both branches; the block
        // is added only after every early return has been passed.
        style.Append(StringDecoder2.GetString(1580727053)).Append(-frame.GetSequenceNumber()).Append(';');
        style.Append(StringDecoder2.GetString(1580727042)).Append(width).Append(StringDecoder2.GetString(1580727145));
        style.Append(StringDecoder2.GetString(1580727057)).Append(height).Append(StringDecoder2.GetString(1580727145));
        style.Append(StringDecoder2.GetString(1580727079));
        header.doyy(style.ToString());
        writer.GetSegments().Add(block);
    }

    internal static void AppendPictureShape(DocumentSession session, TextBoxWriter writer, SizedItemList properties, ContentSink sink)
    {
        int offset = -1;
        // When both picture-location codes appear, the later entry's offset is kept; sprmCFData
        // entries are skipped.
        foreach (SprmEntry entry in properties.GetItems())
        {
            SprmOperation operation = (SprmOperation)entry.GetSprm().ewso();
            if (operation == SprmOperation.sprmCFData)
            {
                continue;
            }
            switch (operation)
            {
                case SprmOperation.sprmCPicLocation:
                    offset = BitConverter.ToInt32(entry.ToBytes(), 0);
                    break;
                case SprmOperation.sprmCHsp:
                    offset = BitConverter.ToInt32(entry.ToBytes(), 0);
                    break;
            }
        }
        if (offset == -1)
        {
            return;
        }
        SerializedFrame frame = new SerializedFrame();
        // The offset is absolute, so cuir() is subtracted to position the cuiv stream before the
        // frame is read from it.
        session.GetPackage().cuiv().BaseStream.Position = offset - session.GetPackage().cuir();
        frame.ReadFrom(session.GetPackage().cuiv());
        if (frame.GetSuffix().cqmm() == null)
        {
            return;
        }
        BlockReader reader = frame.GetSuffix().cqmn()[0];
        if (reader == null)
        {
            return;
        }
        KeyedPacket shape = reader.GetChild() as KeyedPacket;
        // Frames whose property lists pass HasTextEffect produce no block.
        if (shape == null || HasTextEffect(frame.GetSuffix().cqmm()))
        {
            return;
        }
        ReportBlock block = new ReportBlock();
        mbj header = new mbj();
        block.SetHeader(header);
        StringBuilder style = new StringBuilder();
        // Each size is the raw extent times a scale given in thousandths, divided by 20: extent
        // 2880 with scale 500 gives 2880 * 0.5 / 20 = 72.
        double scaleX = frame.GetPrefix().dztv().ekdz() / 1000f;
        double scaleY = frame.GetPrefix().dztv().ekeb() / 1000f;
        string width = Convert.ToString(frame.GetPrefix().dztv().ekdv() * scaleX / 20.0, Culture);
        string height = Convert.ToString(frame.GetPrefix().dztv().ekdx() * scaleY / 20.0, Culture);
        MetadataProvider2 metadata = new MetadataProvider2();
        header.doyu(metadata);
        if (sink == null)
        {
            GetImageData(session, shape, out string imageData, out BlipType blipType);
            if (imageData == null || imageData.Length == 0)
            {
                return;
            }
            RouteInfo route = new RouteInfo();
            block.SetContext(route);
            route.SetToken(imageData);
            route.SetPath(StringDecoder2.GetString(1580726406));
            metadata.SetLabel(string.Format(StringDecoder2.GetString(1580726423), header.doyv(), GetExtension(blipType)));
            route.SetHost(metadata.GetLabel());
        }
        else
        {
            // Unlike the other overload, no position or sequence entry is written here, only the
            // sink prefix and the size.
            style.Append(StringDecoder2.GetString(1580726460)).Append(StringDecoder2.GetString(1580727116));
            byte[] imageBytes = GetImageBytes(session, shape, out BlipType blipType);
            header.doyt().SetDescription(sink.AddImagePart(imageBytes, blipType));
        }
        style.Append(StringDecoder2.GetString(1580727042)).Append(width).Append(StringDecoder2.GetString(1580727145));
        style.Append(StringDecoder2.GetString(1580727057)).Append(height).Append(StringDecoder2.GetString(1580727145));
        header.doyy(style.ToString());
        writer.GetSegments().Add(block);
    }

    private static string GetExtension(BlipType blipType)
    {
        // EMF, WMF, JPEG and CMYK JPEG share one extension, and unlisted types give an empty
        // string.
        switch (blipType)
        {
            case BlipType.MsoblipPng:
                return StringDecoder2.GetString(1580697593);
            case BlipType.MsoblipTiff:
                return StringDecoder2.GetString(1580697587);
            case BlipType.MsoblipEmf:
            case BlipType.MsoblipWmf:
            case BlipType.MsoblipJpeg:
            case BlipType.MsoblipCmykjpeg:
                return StringDecoder2.GetString(1580727223);
            default:
                return string.Empty;
        }
    }

    private static byte[] GetImageBytes(DocumentSession session, KeyedPacket shape, out BlipType blipType)
    {
        byte[] data = null;
        blipType = shape.RecipientKey();
        // Only the four raster types are read; every other type, EMF and WMF included, returns
        // null.
        switch (shape.RecipientKey())
        {
            case BlipType.MsoblipJpeg:
            case BlipType.MsoblipPng:
            case BlipType.MsoblipTiff:
            case BlipType.MsoblipCmykjpeg:
                // Bytes come first from the decoder on the shape's extension; as a fallback, a
                // nonzero Timestamp is used as a stream position in cuil.
                if (shape.Extension() != null)
                {
                    DecoderBase decoder = shape.Extension().GetChild() as DecoderBase;
                    if (decoder != null)
                    {
                        data = decoder.GetFirstBuffer();
                    }
                }
                if (data == null && shape.Timestamp() != 0L)
                {
                    session.GetPackage().cuil().BaseStream.Position = shape.Timestamp();
                    BlockReader reader = new BlockReader();
                    reader.ReadFrom(session.GetPackage().cuil());
                    data = ((DecoderBase)reader.GetChild()).GetFirstBuffer();
                }
                break;
        }
        return data;
    }

    private static void GetImageData(DocumentSession session, KeyedPacket shape, out string imageData, out BlipType blipType)
    {
        imageData = null;
        byte[] data = GetImageBytes(session, shape, out blipType);
        // Null bytes leave imageData null, which both callers treat as no image.
        if (data != null)
        {
            imageData = Convert.ToBase64String(data);
        }
    }
}
