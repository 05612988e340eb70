/*
 * Produces a CertificateReader by running a stream consumer's output through a transform chosen by
 * an ObjectIdentifier. BuildFromSource wraps its arguments and calls BuildFromRequest, which
 * creates and prepares a generator for the identifier and hands over to Build. Build derives a key
 * and writes the consumer's data into a stream built over a memory buffer and the transform. It
 * then builds content from records using that key and nests the results in SequenceWrapper3
 * objects. Listed exception types are rethrown as ProcessingException7, keeping the cause as inner
 * exception.
 */
using System;
using System.Linq;
using System.IO;

internal sealed partial class ResourceBuilder : EncryptionHeader
{
    public ResourceBuilder()
    {
        
    }

    public ResourceBuilder(RandomSource3 random) : base(random)
    {

    }

    public CertificateReader BuildFromSource(IStreamConsumer source, string identifier)
    {
        return BuildFromRequest(ConversionHelpers.WrapBce(source), new ObjectIdentifier(identifier));
    }

    public CertificateReader BuildFromRequest(ContainerStream stream, ObjectIdentifier identifier)
    {
        try
        {
        KeyGeneratorBase generator = PivotSourceCodes.CreateRecord(identifier);
        // Before Build uses the generator, it receives a RecordBase3 made from this object's
        // workbookContext and the generator's own bvyn() value.
        generator.bvyo(new RecordBase3(this.workbookContext, generator.bvyn()));
        // The cast throws InvalidCastException if the stream does not implement IStreamConsumer;
        // only EncodeException is caught here.
        return Build((IStreamConsumer)stream, identifier, generator);
        }
        catch(EncodeException e)
        {
            throw new ProcessingException7(StringTable.xjd(-301787357), e);
        }
    }
    private CertificateReader Build(IStreamConsumer entity, ObjectIdentifier path, KeyGeneratorBase file)
    {
        ByteBuffer9 key = null;

        AlgorithmSpec algorithm;
        byte[] mimetype;
        ConcatenatedStream xmlStream;
        WritableContent content;
        FunctionWrapper builder;
        BodyBlock odmanifest;
        BodyBlock manifest;
        
        try
        {
            mimetype = file.bvyp();
            // The key comes from the identifier and the bytes returned by file.bvyp(). The lambda
            // below captures the same key, so the records are processed with it too.
            key = KeyConverter2.akhe(path, mimetype);
            content = CreateOperand(path.aush(), mimetype);

            CipherParameters parameters;
            builder = this.CreateOperandFromStore(path.aush(), key, content, out parameters);

            algorithm = CipherFactory3.CreateTransformById(path);
            algorithm.Attach(key);

            System.IO.MemoryStream modelStream = new System.IO.MemoryStream();
            xmlStream = new ConcatenatedStream(modelStream, new jvc(algorithm));
            // Disposing xmlStream in finally runs even when yso throws; the buffer and the
            // transform output are read only after this disposal.
            try
            {
                entity.yso(xmlStream);
            }
            finally
            {
                ((IDisposable)xmlStream).Dispose();
            }

            odmanifest = new Bytes(modelStream.ToArray());

            manifest = new BigIntegerValue(CipherFactory3.ReadTransformOutput(algorithm));

        }
        catch (EncodeException ee)
        {
            // Each catch uses its own StringTable message and passes the caught exception along as
            // InnerException.
            throw new ProcessingException7(StringTable.xjd(-301787272), ee);
        }
        catch (CustomException ee)
        {
            throw new ProcessingException7(StringTable.xjd(-301787302), ee);
        }
        catch (IOException ee)
        {
            throw new ProcessingException7(StringTable.xjd(-301787324), ee);
        }

        ElementGroup metamodel;

        try
        {
            // Every item of records is turned into content by CreateContent with the key derived
            // above. Failures at this stage get their own set of messages.
            metamodel = ElementGroup.aesq<FactoryBase2>(records, source => CreateContent(key, source));
        }    
        catch (CustomException ee)
        {
            throw new ProcessingException7(StringTable.xjd(-301788011), ee);
        }
        catch (RenderException2 ee)
        {
            throw new ProcessingException7(StringTable.xjd(-301787922), ee);
        }

        SequenceWrapper3 vf = new SequenceWrapper3(Defaults.busj, odmanifest);
        
        // The ?. operator passes null instead of throwing when secondaryStyle is null.
        FormulaRecord2 resource = new FormulaRecord2(
            this.secondaryStyle?.auvt(), metamodel, 
            builder, 
            null,
            vf, 
            null, manifest, null);

        // The outer wrapper uses Defaults.busp, while the inner wrapper around odmanifest uses
        // Defaults.busj.
        return new CertificateReader(new SequenceWrapper3(Defaults.busp, resource));
    }
}
