/// <summary>
/// Receiver that takes one IBlockInput per Accept call and returns nothing.
/// </summary>
internal interface IBlockSink
{
    void Accept(IBlockInput input);
}
