/// <summary>
/// Two separate cae slots, first and second, each with its own getter and setter.
/// </summary>
internal interface IBufferPair
{
    cae GetFirst();

    void SetFirst(cae buffer);

    cae GetSecond();

    void SetSecond(cae buffer);
}
