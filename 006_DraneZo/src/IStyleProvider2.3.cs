/// <summary>
/// Single-method contract that returns an hqr through GetStyles.
/// </summary>
internal interface IStyleProvider2
{
    hqr GetStyles();
}
