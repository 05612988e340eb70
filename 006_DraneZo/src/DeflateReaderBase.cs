/*
 * Reads fixed-width codes from a source made of blocks, each a count byte followed by that many
 * data bytes. ReadBits moves bytes from the window asvm, between asvp and asvq, into the bit
 * buffer asvn, least significant bits first. When the window is empty it calls ReadStoredBlock to
 * load the next block. The source position is kept in asvr and restored under the source's lock
 * around each read, so other users of the same source may move it in between.
 */
using System;

internal partial class DeflateReaderBase : DecoderBase

{

    protected DeflateReaderBase(ImageData source, int bitCount, DecoderMode mode, int offset) : base(bitCount, mode)

    {

        if (source == null) throw new ArgumentNullException(StringTable.ypf(1422853658));

        lock (source.bgnw())

        {

            asvl = source;

            asvr = asvl.agfu();

        }



        asvk = offset;

        // The count is a single byte, so a block adds at most 255 bytes beyond the offset.
        asvm = new byte[255 + asvk];

        // Setting asvp equal to asvq leaves the window empty, so the first ReadBits call loads a
        // block.
        asvq = asvk;

        asvp = asvk;

    }



    protected byte[] GetWindow()

    {

        return asvm;

    }



    protected void SetWindow(byte[] window) => asvm = window;



    protected ImageData GetSource()

    {

        return asvl;

    }



    protected override BitsResult ReadBits()

    {

        BitsResult result = new BitsResult();

        result.fepn = true;

        int code = fouj();

        // Example with width 9: bytes 0xAB and then 0x01 give asvn 0x1AB holding 16 bits; nine
        // bits are taken and seven remain for the next call.
        while (asvo < foun())

        {

            if (asvp < asvq)

            {

                asvn |= asvm[asvp++] << asvo;

                asvo += 8;

                continue;

            }



            var block = ReadStoredBlock();

            if (block.fepn == false) return block;

            asvq = block.fepo;

            // A zero count ends the data: the loop stops and the code stays at fouj().
            if (asvq <= 0) break;

            asvq += asvk;

            asvp = asvk;

        }



        if (asvq > 0)

        {

            code = asvn & foup();

            asvn >>= foun();

            asvo -= foun();

        }



        result.fepo = code;

        return result;

    }



    protected virtual BitsResult ReadStoredBlock()

    {

        BitsResult result;

        result = new BitsResult();

        result.fepn = false;



        lock (asvl.bgnw())

        {

            try

            {

                // Seek back to where the previous block read ended before reading again.
                asvl.aqpa(asvr);

                if (asvl.adjc(asvm, 0, 1) != 1)

                {

                    result.fepp = StringTable.ypf(1422853735);



                    return result;

                }



                int length = asvm[0];



                if (asvl.adjc(asvm, 1, length) == length)

                {

                    result.fepn = true;

                    result.fepo = length;

                    return result;

                }



                result.fepp = StringTable.ypf(1422853735);



                return result;

            }

            finally

            {

                asvr = asvl.agfu();

            }

        }



    }

}
