/// <summary>
/// Maps one kys to another kys.
/// </summary>
internal interface IInputConverter
{
    kys Convert(kys input);
}
