/*
 * Builds a stream wrapper only for a codec whose code is 2056, backing it with a MessageWriter
 * initialized from the factory's parameters.
 */
using System;

internal sealed class RecordWrapperFactory : FactoryBase
{
    public RecordWrapperFactory(CryptoFactory2 factory, ClientOptions options)
        : base(factory, options)
    {
    }

    public override IStreamSource CreateWrapper(Codec codec)
    {
        // A null codec, or one with any other code, is rejected with an exception.
        if (codec == null || CodecHelper.GetCode(codec) != 2056)
        {
            throw new InvalidOperationException("Excepted Hyperlink." + codec?.ToString());
        }

        MessageWriter writer = new MessageWriter(BinaryHelper3.Instance);
        writer.Init(true, (CipherParameters)this.Parameters);
        return new FillWriter(writer);
    }
}
