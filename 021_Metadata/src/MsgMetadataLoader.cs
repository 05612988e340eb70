/*
 * Loads MSG email files. The stream is wrapped in an MsgRootPackage only when
 * MapiMessage.IsMsgFormat accepts it, and a stream that fails the check gives null instead of an
 * exception.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Aspose.Email.Mapi;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Email;
using GalnoRas.Metadata.Options;

internal sealed class MsgMetadataLoader : MetadataLoaderBase
{
    [SpecialName]
    internal override FileFormat GetFileFormat()
    {
        return FileFormat.Msg;
    }

    protected override RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        if (MapiMessage.IsMsgFormat(stream))
        {
            return new MsgRootPackage(stream);
        }

        return null;
    }
}
