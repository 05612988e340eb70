/// <summary>
/// Accepts three item types through Append overloads, chosen at compile time by the argument's
/// type.
/// </summary>
internal interface IAppender
{
    void Append(abah item);
    void Append(bha item);
    void Append(mml item);
}
