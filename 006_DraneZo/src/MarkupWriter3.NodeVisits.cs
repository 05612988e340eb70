internal sealed partial class MarkupWriter3 : qbj, IObjectVisitor
{
    /// <summary>
    /// Always writes biav() after ebav and one ebbz entry. The ebby call, the pnw 2 separator and a
    /// second ebbz entry with biax() follow only when biax() is non-null, so a missing second child
    /// leaves no separator.
    /// </summary>
    object IObjectVisitor.__nfff4ee07203dc0d8a39ebc5e(ejt node)
    {
        eebc().ebav();
        eebe().ebbz(StringTable5.Lookup(-843596624), new ValueFactory3(MarkupWriter3.gde.brdn));
        eecm((Expression4)node.biav());
        if (node.biax() != null)
        {
            eebe().ebby();
            eebc().ebbd(StringTable5.Lookup(-844677469), (EncoderBase.pnw)2, eebe());
            eebe().ebbz(StringTable5.Lookup(-843596472), new ValueFactory3(MarkupWriter3.gde.brdo));
            eecm((Expression4)node.biax());
        }
        return node;
    }

    /// <summary>
    /// Writes gbln() between an opening ebbd with pnw 1 and a closing ebbd with pnw 4; the middle
    /// ebbd, which takes no pnw, comes before the child.
    /// </summary>
    object IObjectVisitor.__n15111e8c8615b2508fc24ef9(xyw node)
    {
        eebc().ebbd(StringTable5.Lookup(-844756039), (EncoderBase.pnw)1, eebe());
        eebc().ebbd(StringTable5.Lookup(-844751364), eebe());
        eebe().ebbz(StringTable5.Lookup(-843596433), new ValueFactory3(MarkupWriter3.gde.brdp));
        eecm((Expression4)node.gbln());
        eebe().ebby();
        eebc().ebbd(StringTable5.Lookup(-844753855), (EncoderBase.pnw)4, eebe());
        return node;
    }

    /// <summary>
    /// Makes the same opening, middle and closing ebbd calls as the xyw visit above, but writes no
    /// child between them.
    /// </summary>
    object IObjectVisitor.__nad6ed45129820344a534fc6f(ydm node)
    {
        EncoderBase pn = this.eebc();
        string name = StringTable5.Lookup(-844756039);
        pn.ebbd(name, (EncoderBase.pnw)1, this.eebe());
        this.eebc().ebbd(StringTable5.Lookup(-844751364), this.eebe());
        this.eebc().ebbd(StringTable5.Lookup(-844753855), (EncoderBase.pnw)4, this.eebe());
        return node;
    }

    /// <summary>
    /// Writes bjsa(), then the bjse() fragments through eecn with an empty separator string, then
    /// bjsc() under its own ebbz entry only when bjsc() is non-null; this visit makes no ebbd
    /// calls.
    /// </summary>
    object IObjectVisitor.__n514d1361cc7c0c98c0b2a748(esq node)
    {
        eebe().ebbz(StringTable5.Lookup(-843596542), new ValueFactory3(MarkupWriter3.gde.brdq));
        eecm(node.bjsa());
        eebe().ebbz<FragmentBase>(StringTable5.Lookup(-843596510), new smx<FragmentBase>(MarkupWriter3.gde.brda));
        eecn<FragmentBase>(node.bjse(), string.Empty);
        if (node.bjsc() != null)
        {
            eebe().ebbz(StringTable5.Lookup(-843596488), new ValueFactory3(MarkupWriter3.gde.brdm));
            eecm(node.bjsc());
        }
        return node;
    }

    /// <summary>
    /// adv nodes produce no output.
    /// </summary>
    object IObjectVisitor.__n0382e72416d159a94fca387d(adv node)
    {
        return node;
    }

    /// <summary>
    /// eebz receives dfsc() with eebv(false), whereas the wp visit below passes the flag returned
    /// by eeck.
    /// </summary>
    object IObjectVisitor.__n4e339b2df43c6150cd4cb821(muf node)
    {
        eebc().ebbd(StringTable5.Lookup(-844751017), (EncoderBase.pnw)1, eebe());
        eebe().ebbz(StringTable5.Lookup(-843596328), new ValueFactory3(MarkupWriter3.gde.brdl));
        eebz(node.dfsc(), qbj.eebv(false));
        eebe().ebby();
        eebc().ebbd(StringTable5.Lookup(-844751289), (EncoderBase.pnw)4, eebe());
        return node;
    }

    /// <summary>
    /// Writes ckoe() directly through ebax instead of recursing with eecm.
    /// </summary>
    object IObjectVisitor.__ndabad9739142864d85150df9(jtj node)
    {
        eebe().ebbz(StringTable5.Lookup(-843596416), new ValueFactory3(MarkupWriter3.gde.brdk));
        eebc().ebax(node.ckoe(), eebe());
        return node;
    }

    /// <summary>
    /// The expression is written first, then ebby and a pnw 2 separator, then the member; each
    /// child has its own ebbz entry, in the same shape as the OperandPair visit below.
    /// </summary>
    object IObjectVisitor.__n4ae424a11628b676cbd8c823(MemberAccessNode node)
    {
        eebe().ebbz(StringTable5.Lookup(-843596377), new ValueFactory3(MarkupWriter3.gde.brdj));
        eecm((Expression4)node.GetExpression());
        eebe().ebby();
        eebc().ebbd(StringTable5.Lookup(-844757322), (EncoderBase.pnw)2, eebe());
        eebe().ebbz(StringTable5.Lookup(-843596218), new ValueFactory3(MarkupWriter3.gde.brdi));
        eecm((Expression4)node.GetMember());
        return node;
    }

    /// <summary>
    /// The left operand is written before the right, so the output keeps the operand order.
    /// </summary>
    object IObjectVisitor.__ncef74998c9cfe9afd20f7e6d(OperandPair node)
    {
        eebe().ebbz(StringTable5.Lookup(-843596189), new ValueFactory3(MarkupWriter3.gde.brdh));
        eecm((Expression4)node.GetLeft());
        eebe().ebby();
        eebc().ebbd(StringTable5.Lookup(-844756051), (EncoderBase.pnw)2, eebe());
        eebe().ebbz(StringTable5.Lookup(-843596287), new ValueFactory3(MarkupWriter3.gde.brdg));
        eecm((Expression4)node.GetRight());
        return node;
    }

    object IObjectVisitor.__nae1433f6ab783d12e0be6f89(abet node)
    {
        eebc().ebbd(StringTable5.Lookup(-844756039), (EncoderBase.pnw)1, eebe());
        eebe().ebbz(StringTable5.Lookup(-843596252), new ValueFactory3(MarkupWriter3.gde.brdf));
        eecm((Expression4)node.gyyy());
        eebe().ebbz<FragmentBase>(StringTable5.Lookup(-843596089), new smx<FragmentBase>(MarkupWriter3.gde.brdb));
        eecn<FragmentBase>(node.gyzc(), string.Empty);
        // When gyza() is true, an extra ebbz entry and an ebbd with pnw 16384 come after the
        // fragments and before the closing ebby and pnw 4 call.
        if (node.gyza())
        {
            eebe().ebbz(StringTable5.Lookup(-843596060), new ValueFactory3(MarkupWriter3.gde.brde));
            eebc().ebbd(StringTable5.Lookup(-844751364), (EncoderBase.pnw)16384, eebe());
        }
        eebe().ebby();
        eebc().ebbd(StringTable5.Lookup(-844753855), (EncoderBase.pnw)4, eebe());
        return node;
    }

    object IObjectVisitor.__n3caefbed9374cbb703eaeea9(OpeningFragmentNode node)
    {
        EncoderBase pn = this.eebc();
        string name = StringTable5.Lookup(-844756039);
        pn.ebbd(name, (EncoderBase.pnw)1, this.eebe());
        // Without IsOpening() only the opening pnw 1 and closing pnw 4 calls are made; with it,
        // the middle ebbd is wrapped between an ebbz entry and ebby.
        if (node.IsOpening())
        {
            this.eebe().ebbz(StringTable5.Lookup(-843596160), new ValueFactory3(MarkupWriter3.gde.brdd));
            this.eebc().ebbd(StringTable5.Lookup(-844751364), this.eebe());
            this.eebe().ebby();
        }
        this.eebc().ebbd(StringTable5.Lookup(-844753855), (EncoderBase.pnw)4, this.eebe());
        return node;
    }

    object IObjectVisitor.__n1328664164ecc5aebb6de4a6(wp node)
    {
        eebc().ebbd(StringTable5.Lookup(-844751017), (EncoderBase.pnw)16385, eebe());
        // eeck runs before anything is written for ahxk(), and its result becomes the eebv
        // argument passed with that child; the opening call here uses pnw 16385 rather than 1.
        bool flag = eeck(node, node.ahxk());
        eebe().ebbz(StringTable5.Lookup(-843596117), new ValueFactory3(MarkupWriter3.gde.brdc));
        eebc().ebbd(StringTable5.Lookup(-844336599), (EncoderBase.pnw)1, eebe());
        eebz(node.ahxk(), qbj.eebv(flag));
        eebe().ebby();
        eebc().ebbd(StringTable5.Lookup(-844751289), (EncoderBase.pnw)4, eebe());
        return node;
    }

    object IObjectVisitor.__n52d37be37b3c0a7eee784476(abmy node)
    {
        EncoderBase pn = this.eebc();
        abmy source = node;
        string str = source.hauy();
        byte b = 255;
        // Passes the hauy() text directly to ebbb, with the token type cast from byte 255.
        pn.ebbb(str, (JsTokenType)b, this.eebe());
        return node;
    }

    /// <summary>
    /// Element fragments get int.MaxValue and SpreadAttribute fragments get 200, both with
    /// secondary set to 0; every other node, including other extension kinds, uses the base result.
    /// </summary>
    protected override int __n919911e4deedf5b545852aa1(AstNode node, out int secondary)
    {
        if (node.__n6c0d7585d199cf8cc3e324c5() == NodeKind2.Extension && node is FragmentBase)
        {
            switch (((FragmentBase)node).bwfh())
            {
                case JsxNodeKind.Element:
                {
                    secondary = 0;
                    return int.MaxValue;
                }
                case JsxNodeKind.SpreadAttribute:
                {
                    secondary = 0;
                    return 200;
                }
            }
        }
        return base.__n919911e4deedf5b545852aa1(node, out secondary);
    }
}
