/// <summary>
/// Single-method contract that returns an lfs reader through GetReader.
/// </summary>
internal interface IContainer
{
    lfs GetReader();
}
