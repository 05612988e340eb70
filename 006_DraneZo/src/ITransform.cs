/// <summary>
/// Transform that clones, inverts and copies from another transform, and tracks an identity flag.
/// </summary>
internal interface ITransform : ISignatureData
{
    ITransform Clone();

    ITransform Inverse();

    void Assign(ITransform other);

    bool IsIdentity();

    void SetIdentity(bool identity);
}
