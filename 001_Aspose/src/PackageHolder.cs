/*
 * Parses a byte array or stream with ConversionHelpers.ParseContent and keeps the resulting
 * package and container in read-only fields; the getters return them or values read from them.
 */
using System.IO;

internal sealed partial class PackageHolder
{
    private readonly SequenceWrapper3 package;
    private readonly FourPartSequence container;

    public PackageHolder(byte[] data)
        : this(ConversionHelpers.ParseContent(data))
    {
    }

    public PackageHolder(Stream stream)
        : this(ConversionHelpers.ParseContent(stream))
    {
    }

    public SequenceWrapper3 GetPackage()
    {
        return this.package;
    }

    public FourPartSequence GetContainer()
    {
        return this.container;
    }

    public ObjectIdentifier GetPackageInfo()
    {
        return this.package.GetSource();
    }

    public FunctionWrapper GetContainerInfo()
    {
        return this.container.GetKeyInfo();
    }

    public ContainerStream GetContainerStream()
    {
        // A new ContainerStream is built from the container's parameters on every call.
        return ConversionHelpers.ToContainerStream(this.container.GetParameters());
    }

    public byte[] GetPackageBytes()
    {
        return this.package.ToBytes();
    }
}
