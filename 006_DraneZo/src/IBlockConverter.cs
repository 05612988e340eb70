/// <summary>
/// Contract that converts one source block into a converted block.
/// </summary>
internal interface IBlockConverter
{
    ConvertedBlock ConvertBlock(SourceBlock block);
}
