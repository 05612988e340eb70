/*
 * Serializes the key info and buffer into content bytes once, in the constructor. Options are then
 * collected through chained AddOption calls. Build writes that content with the given settings and
 * wraps the result in a key adapter.
 */
namespace Aspose.Cells;

using System;
using System.IO;

internal sealed class Builder
{
    private readonly PackageWriter2 writer;

    private readonly bex content;

    public Builder(EncryptedKeyInfo keyInfo, ByteBuffer7 buffer)
    {
        ExpressionWrapper wrapper = new ExpressionWrapper(keyInfo, buffer);
        try
        {
            content = new bex(FormulaFactory.awoo, wrapper.ToBytes());
        }
        catch (IOException ex)
        {
            // An IOException while serializing is rethrown as InvalidOperationException, with the
            // original kept as the inner exception.
            throw new InvalidOperationException(StringTable.xjd(-301761479), ex);
        }

        writer = new PackageWriter2();
    }

    public Builder AddOption(FactoryBase2 option)
    {
        writer.AddRecord(option);
        return this;
    }

    public DataProviderAdapter Build(IEncodingAware settings)
    {
        return new DataProviderAdapter(new TaggedObjectWrapper(new EncryptedKey(writer.WriteStreamContent(content, settings).adjn())));
    }
}
