#if NET6_0_OR_GREATER
#else
using System.Drawing.Imaging;
#endif
using System.IO;
using System.Collections.Generic;

internal sealed class DrawingContainer
{
    internal BlipStore Container;
    internal GroupRecord Trailer;

    List<Blip> blips = new List<Blip>();

    public DrawingContainer()
    {
    }

    #region Internal methods

    internal void CloseContainers()
    {
        Container.Close();
        Trailer.Close();
    }

    internal void OpenContainers()
    {
        Container.Open();
        Trailer.Open();
    }

    internal List<Blip> GetBlips()
    {
        return blips;
    }

    private static void WriteBlip(Blip blip, BinaryWriter fileWriter)
    {
        StreamRecord record = null;
        BlipType blipType = blip.GetBlipType();

        switch (blipType)
        {
            case BlipType.MsoblipJpeg:
                record = new RecordBase3();
                record.SetFirstBlock(blip.GetData());
                record.SetSecondBlock(new byte[16]);
                record.SetThirdBlock(null);
                record.GetOwner().SetInstance(1130);
                ((RecordBase3)record).SetMarker(255);
                break;
            case BlipType.MsoblipPng:
                record = new HeaderRecord();
                record.SetFirstBlock(blip.GetData());
                record.SetSecondBlock(new byte[16]);
                record.SetThirdBlock(null);
                record.GetOwner().SetInstance(1760);
                ((HeaderRecord)record).SetMarker(255);
                break;
        }

        if (record == null)
        {
            throw new System.FormatException(string.Format(StringTable5.Lookup(-843758030), blip.GetBlipType()));
        }

        ShapeContainer container = new ShapeContainer();
        container.SetRecord(record);
        RecordListNode recordList = new RecordListNode();
        recordList.GetItems().Add(container);
        recordList.Write(fileWriter);

        blip.SetData(null);
        record.SetFirstBlock(null);
    }
    #endregion

    #region Write

    public void WriteAll(PackageArchive file)
    {
        foreach (Blip blip in GetBlips())
        {
            if (blip.GetData() == null)
            {
                continue;
            }

            blip.SetOffset(file.GetTailWriter().BaseStream.Position);
            BinaryWriter writer = file.GetTailWriter();
            WriteBlip(blip, writer);
        }

        if (Container != null)
        {
            file.RecordEntry(Container);
        }

        if (Trailer != null)
        {
            file.RecordEntry(Trailer);
        }
    }

    #endregion

    #region Read

    /// <summary>
    /// Reads the blip store and the group record from the archive.
    /// </summary>
    /// <param name="archive"></param>
    public void ReadContainers(PackageArchive archive)
    {
        if (archive.GetManifest().ContainerSize > 0)
        {
            archive.GetContentReader().BaseStream.Seek(archive.GetManifest().ContainerOffset, SeekOrigin.Begin);
            Container = new BlipStore(archive.GetManifest().ContainerSize);
            Container.ReadFromStream(archive.GetContentReader());
        }
        if (archive.GetManifest().TrailerSize > 0)
        {
            archive.GetContentReader().BaseStream.Seek(archive.GetManifest().TrailerOffset, SeekOrigin.Begin);
            Trailer = new GroupRecord();
            Trailer.ReadFromStream(archive.GetContentReader());
        }
    }

    #endregion
}
