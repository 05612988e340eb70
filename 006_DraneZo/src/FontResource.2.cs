/// <summary>
/// Node holding one readable and writable byte, with Next returning another FontResource.
/// </summary>
interface FontResource
{
    byte Value();
    void Value(byte p0);
    FontResource Next();
}
