/// <summary>
/// Writes entries from the qdi record through the inherited writers dgpr, dgpp, dgpo and dgps, each
/// tagged with a small numeric code, and skips any value equal to its default: an empty array,
/// false, or a fixed number such as 0.039625, 7, 1, -1, 0 or 0.06. The order of the checks sets the
/// order of the output. When document.ajhx().ezmc() is nonzero, the difference between dgpn.fqgs()
/// before and after these writes gives a length, and the code then finds a total that also counts
/// the bytes of its own size prefix. LenInt32SingleByte gives 1, 2, 3 or 5 by range, and the loop
/// repeats until that size stops changing, throwing vrx on its fifth pass. For example, a length of
/// 106 gives size 1 and a total of 107, which still takes 1, so 107 is written under code 19. A
/// length of 107 gives size 1 and a total of 108, which takes 2, so the final total is 109. The
/// ajhx content then follows through a ve writer on the same dgpn.
/// </summary>
internal sealed class FieldWriter : man, IActionMarker
{
    private qdi info;
    private muf document;

    public FieldWriter(muf document, qdi info, vgv log) : base(log)
    {
        this.info = (info);
        this.document = document;
    }

    public void Run()
    {
        qdi info = this.info;
        long start = dgpn.fqgs();

        if (info.eigh().Length != 0)
        {
            dgpr(info.eigh(), (byte)6, false);
        }

        if (info.eigk().Length != 0)
        {
            dgpr(info.eigk(), (byte)7, false);
        }

        if (info.eigm().Length != 0)
        {
            dgpr(info.eigm(), (byte)8, false);
        }

        if (info.eigo().Length != 0)
        {
            dgpr(info.eigo(), (byte)9, false);
        }

        if (info.eigu() != 0.039625)
        {
            dgpp(info.eigu(), 9, true);
        }

        if (info.eigw() != 7)
        {
            dgpp(info.eigw(), 10, true);
        }

        if (info.eigy() != 1)
        {
            dgpp(info.eigy(), 11, true);
        }

        if (info.eiha() != -1)
        {
            dgpo(info.eiha(), 10, false);
        }

        if (info.eihc() != -1)
        {
            dgpo(info.eihc(), 11, false);
        }

        if (info.eigq().Length != 0)
        {
            dgpr(info.eigq(), (byte)12, true);
        }

        if (info.eigs().Length != 0)
        {
            dgpr(info.eigs(), (byte)13, true);
        }

        if (info.eihe())
        {
            dgps(info.eihe(), 14, true);
        }

        if (info.eihg() != 0)
        {
            dgpo(info.eihg(), 17, true);
        }

        if (info.eihi() != 0.06)
        {
            dgpp(info.eihi(), 18, true);
        }

        if (info.eihk() != 0)
        {
            dgpo(info.eihk(), 19, true);
        }

        if (info.eiho() != 0)
        {
            dgpo(info.eiho(), 20, false);
        }

        if (info.eihq() != 0)
        {
            dgpo(info.eihq(), 21, false);
        }

        if (document.ajhx().ezmc() != 0)
        {
            // Special translation, because we don't know content size
            // before actually generating it, but we need to write size
            // to stream before content.
            long t1 = dgpn.fqgs();
            long length = t1 - start;
            long size = LenInt32SingleByte(length);
            long total = length + size;
            long newSize = LenInt32SingleByte(total);
            int bugProtector = 5;
            while (newSize != size)
            {
                size = newSize;
                total = length + size;
                newSize = LenInt32SingleByte(total);

                bugProtector--;
                if (0 == bugProtector)
                {
                    throw new vrx(StringDecoder.cnxq(-1297630078));
                }
            }

            dgpo(total, 19, false);
            ve w = new ve(dgpn);
            w.aguf(document.ajhx());
        }
    }

    private long LenInt32SingleByte(long len)
    {
        if (len <= 107L && -108L < len)
        {
            return 1L;
        }

        if (1131L >= len && -1132L < len)
        {
            return 2L;
        }

        if (-1131L < len && 108L > len || 32768L > len && -32769L < len)
        {
            return 3L;
        }

        return 5L;
    }
}
