using ZenviNor.FileFormats.Cad;

internal sealed class DocumentHandle : DocumentLoader2<EldeTix>
{
    protected override EldeTix CreateDocument()
    {
        // The loaded image is cast to EldeTix, so the source must load as that type.
        return (EldeTix) EldeTix.Load(GetSourceStream());
    }

    protected override void ReleaseDocument(EldeTix instance)
    {
        // Each document created here is disposed when released.
        instance.Dispose();
    }
}
