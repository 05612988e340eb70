/*
 * Reads and edits the XMP packet of an ASF stream, and builds the package from that stream's root
 * records. Every public method re-parses those records from position 0 of the shared active
 * stream, so nothing is cached between calls. Writing first passes any existing text record's span
 * to hec, then places a new record at the stream's end.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Standards.Xmp;

#region Class AsfMetadataHandler

/// <summary>
/// Manages the <see cref="GalnoRas.Metadata.Formats.Video.AsfPackage"/>.
/// </summary>
internal sealed class AsfMetadataHandler : BinaryStreamBase, IPackageHandler
{
    #region Package Members

    public AsfPackage GetAsfPackage()
    {
        AsfPackage package = CreateAsfPackageManager().BuildPackage();
        return package;
    }

    #endregion // Package Members

    #region Xmp Members

    /// <summary>
    /// Returns null when FindTextValue gives null or an empty string, so a missing packet and an
    /// empty one look the same to callers.
    /// </summary>
    public XmpPacketWrapper GetXmpPacket()
    {
        string packetData = CreateAsfPackageManager().FindTextValue();
        if (string.IsNullOrEmpty(packetData))
        {
            return null;
        }

        XmpPacketReader reader = new XmpPacketReader(packetData);
        XmpPacketWrapper xmpPacketWrapper = reader.kvu();
        return xmpPacketWrapper;
    }

    public void SetXmpPacket(XmpPacketWrapper metadataPackage)
    {
        string xmpPacket = metadataPackage.GetXmpRepresentation();

        // Only the first root record that is a TextItem is handled; hec gets the stream, that
        // record's end offset and its start offset.
        TextItem xmpObject = FindXmpObject();
        if (xmpObject != null)
        {
            GetConverter().hec(ActiveStream(), xmpObject.GetOffset() + xmpObject.GetLength(), xmpObject.GetOffset());
        }

        xmpObject = new TextItem(xmpPacket);
        // The length is read after the hec step, so the new record's offset is wherever the stream
        // ends at that point.
        xmpObject.SetOffset(ActiveStream().Length);
        new XmpPacketWriter(ActiveStream()).bvx(xmpObject);
    }

    public bool HasXmpPacket()
    {
        return FindXmpObject() != null;
    }

    public bool RemoveXmpPacket()
    {
        TextItem extensionObject = FindXmpObject();
        if (extensionObject == null)
        {
            // nothing to remove
            return true;
        }

        GetConverter().hec(ActiveStream(), extensionObject.GetOffset() + extensionObject.GetLength(), extensionObject.GetOffset());
        return true;
    }

    #endregion

    #region Instance Helpers

    List<SizedBinaryRecord> GetRootAsfObjects()
    {
        // Rewinds so the record reader starts at the first root object, whatever position an
        // earlier call left.
        ActiveStream().Seek(0, SeekOrigin.Begin);
        RecordReader asfManager = new RecordReader(ActiveStream());
        List<SizedBinaryRecord> rootObjects = asfManager.ReadRecords();
        return rootObjects;
    }

    AsfPackageBuilder CreateAsfPackageManager()
    {
        AsfPackageBuilder asfPackageManager = new AsfPackageBuilder(GetRootAsfObjects());
        return asfPackageManager;
    }
    
    TextItem FindXmpObject()
    {
        List<SizedBinaryRecord> rootObjects = GetRootAsfObjects();
        TextItem extensionObject = rootObjects.Find((SizedBinaryRecord x) => x is TextItem) as TextItem;
        return extensionObject;
    }

    #endregion     
}

#endregion // Class AsfMetadataHandler
