/*
 * Manages one XMP packet for a file's package handler, reading it lazily on first access and
 * tracking whether it must be written back. Reads go through LoadPacket, which caches the
 * handler's packet. SetPacket and ClearPacket replace the packet and mark it changed. Save writes
 * the packet, or removes it when it is empty, and clears the change markers only when the block
 * source's target is still the given stream.
 */
using System.IO;
using System.Runtime.CompilerServices;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Xmp;

internal class PackageWriterBase : IMetadataHandler<XmpPacketWrapper>
{
    private readonly IPackageHandler handler;
    /// <summary>
    /// Until this is set, HasContent asks the handler directly instead of looking at the cached
    /// packet.
    /// </summary>
    private bool isLoaded;
    /// <summary>
    /// Marks a whole-packet replacement, which is tracked apart from edits inside the packet that
    /// IsModified reports.
    /// </summary>
    private bool isChanged;
    private XmpPacketWrapper packet;

    public PackageWriterBase(IPackageHandler handler)
    {
        this.handler = handler;
    }

    [SpecialName]
    public override MetadataType GetMetadataType()
    {
        return MetadataType.Xmp;
    }

    public IPackageHandler Source()
    {
        return handler;
    }

    public override XmpPacketWrapper GetPacket()
    {
        return LoadPacket(false);
    }

    public override MetadataPackage GetPackage()
    {
        return LoadPacket(false);
    }

    public override bool HasContent()
    {
        if (!isLoaded)
        {
            return handler.HasPacket();
        }

        return packet != null;
    }

    public override bool SetPacket(XmpPacketWrapper value)
    {
        AssignPacket(value);
        return true;
    }

    public override bool ClearPacket()
    {
        AssignPacket((XmpPacketWrapper)null);
        return true;
    }

    public override bool CanSave()
    {
        if (isChanged)
        {
            return true;
        }

        if (packet != null)
        {
            return ((MetadataPackage)packet).IsModified();
        }

        return false;
    }

    /// <summary>
    /// Does nothing when nothing changed. The target is set before writing so the handler writes
    /// into this stream. Any failure is reported as GalnoRasMetadataException.
    /// </summary>
    public override void Save(Stream stream)
    {
        if (!CanSave())
        {
            return;
        }

        try
        {
            var blockSource = handler as IBlockSource;
            if (blockSource != null)
            {
                blockSource.SetTarget(stream);
            }

            PushChanges();

            if (blockSource != null)
            {
                blockSource.CompleteWrite();
                if (blockSource.GetTarget() == stream)
                {
                    CommitPacket();
                }
            }
        }
        catch
        {
            throw new GalnoRasMetadataException(StringTable.GetTagName(-510298630));
        }
    }

    protected void PushChanges()
    {
        // A packet with no packages is removed rather than written, so clearing every package
        // deletes the XMP block.
        if (packet != null && packet.GetPackageTotal() > 0)
        {
            handler.WritePacket(packet);
            return;
        }

        handler.RemovePacket();
    }

    protected void CommitPacket()
    {
        isChanged = false;
        if (packet != null)
        {
            packet.ResetStore();
        }
    }

    protected void Reset()
    {
        isLoaded = false;
        isChanged = false;
        packet = null;
    }

    private XmpPacketWrapper CreatePacket()
    {
        var newPacket = new XmpPacketWrapper();
        newPacket.ResetStore();
        return newPacket;
    }

    private XmpPacketWrapper LoadPacket(bool createIfMissing)
    {
        if (!isLoaded)
        {
            packet = handler.ReadPacket();
            isLoaded = true;
            if (packet != null)
            {
                if (!PreservesAllPackages())
                {
                    // Unless PreservesAllPackages returns true, only the first two packages of a
                    // packet that was read are kept. TrimPackages removes from the end, so with
                    // five packages the ones at indices 4, 3 and 2 are removed.
                    TrimPackages(packet, 2);
                }

                packet.ResetStore();
            }
        }

        // GetPacket and GetPackage both pass false, so they return null when the handler has no
        // packet.
        if (packet == null & createIfMissing)
        {
            packet = CreatePacket();
        }

        return packet;
    }

    private void AssignPacket(XmpPacketWrapper value)
    {
        isLoaded = true;
        // Assigning always counts as a change, even when the value is null, so the next Save
        // removes the existing block.
        isChanged = true;
        packet = value;
        if (packet != null)
        {
            packet.ResetStore();
            packet.InitializeStore();
        }
    }

    private void TrimPackages(XmpPacketWrapper wrapper, int count)
    {
        var packages = wrapper.Packages;
        for (int index = packages.Length - 1; index > count - 1; index--)
        {
            wrapper.RemovePackage(packages[index]);
        }
    }
}
