/*
 * Contract that lists its IStreamSource2 blocks and accepts new ones one at a time.
 */
using System.Collections.Generic;

internal interface IBlockProvider
{
    List<IStreamSource2> GetBlocks();

    void AddBlock(IStreamSource2 block);
}
