/*
 * Single-method contract through which callers obtain an ITextSerializer2 block.
 */
#nullable disable
internal interface IBlockProvider
{
  ITextSerializer2 GetBlock();
}
