/// <summary>
/// Size and Digest make up the whole contract; ByteBuffer2 declares both as abstract.
/// </summary>
internal interface IDigestSource
{
    int Size();

    byte[] Digest();
}
