internal sealed partial class BitStreamReader : DecoderBase
{
    /// <summary>
    /// Stores the block source for ReadBlock and starts bfph at 8, which means no buffered bits are
    /// pending.
    /// </summary>
    public BitStreamReader(BlockSource source, int codeSize)
        : base(codeSize, DecoderMode.cdm)
    {
        bfph = 8;

        if (source == null)
        {
            throw new System.ArgumentNullException(StringTable.ypf(1422852389));
        }
        
        bfpd = source;
    }

    override protected int GetPreviousIndex( int index )
    {
        return index - 1;
    }

    override protected BitsResult ReadBlock()
    {
        // Adds the amount from foun() to bfph. The loop then moves whole bytes from the current
        // block into bfpg until at most 8 bits remain pending. When a block runs out, it fetches
        // the next one, and a nonzero cavv stops the read with fepn false.
        bfph += foun();

        BitsResult result;
        result = new BitsResult();
        result.fepn = true;
        while (bfph > 8)
        {
            if (bfpi >= bfpf){
               BlockResult block = bfpd.bgsq();
               if( block.cavv != 0 )
               {
                 result.fepn = false;
                 result.fepp = block.cavw;
                 break;
               }

               bfpe = block.cavt;
               bfpf = block.cavu;
               bfpi = 0;
               continue;

            }

            bfpg = (bfpg << 8) | bfpe[bfpi++];
            bfph -= 8;
        }

        // Takes bits most-significant first from the newest byte, masked by foup(). For example,
        // starting at 8 with foun() returning 9, two bytes are read, bfph ends at 1, and the shift
        // is 7.
        result.fepo = (bfpg >> (8 - bfph)) & foup();
        return result;

    }
}
