/// <summary>
/// One Draw overload per drawable type; C# picks the overload from the argument's static type.
/// </summary>
internal interface IPainter
{
    void Draw(mzk value);
    void Draw(pkw value);
    void Draw(rkx value);
    void Draw(ipn value);
    void Draw(lcr value);
    void Draw(aaey value);
    void Draw(yuq value);
}
