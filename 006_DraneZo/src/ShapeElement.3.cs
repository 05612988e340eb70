/*
 * Wraps a drawable element whose settings live in string-keyed properties: many getters fetch a
 * property by key through gbso and cast the fxcl() result to the needed type. GetPrimaryText scans
 * the element's resources for a text value. DrawImage collects output from up to three parts into
 * one cio container and hands it to the target. The size members do nothing.
 */
#pragma warning disable 672

using System.Drawing;

internal sealed class ShapeElement : byk, IResourceHolder, IDrawingSurface, qdf, ISizeHolder
{
    private obx resource;

    internal string GetPrimaryText()
    {
        // Returns the text of the first cuk resource whose eyf dictionary accepts it through bscn;
        // failing that, the text of the first cuk with an eyf dictionary (flag marks that this
        // fallback is taken); otherwise "". Example: A rejected, B accepted gives B's text; both
        // rejected gives A's.
        string result = "";
        var flag = true;
        var resources = this.bqsn().gbrz();
        foreach (var enumerateResource in resources)
        {
            cuk rfd = enumerateResource as cuk;
            if (rfd == null) continue;
            if (!(rfd.aspf() is eyf dict)) continue;
            if (dict.bscn(rfd))
            {
                result = rfd.bcnp();
                break;
            }

            if (!flag) continue;
            result = rfd.bcnp();
            flag = false;
        }

        return result;
    }

    internal void SetLabel(string value)
    {
        // Writes only when the "asph" property exists and already has a non-null value; otherwise
        // the call does nothing.
        cuk property = this.bqsn().gbsf("asph") as cuk;
        if (property != null && property.bcnp() != null)
        {
            property.bcnq(value);
        }
    }

    internal override hkh CreateCopy()
    {
        // Returns a new, empty element; neither the resource nor any property is carried over.
        return new ShapeElement();
    }

    internal override string __ndee96f0d3707fa18d604d46b()
    {
        return "aspc";
    }

    internal override string[] GetDependencies()
    {
        return new[]
                   {
                       yar.gfww(), ukv.fkds(), wdh.fusk(), yyg.gkoj(), vpf.frxu(), xzc.gfmj(), xib.gbyl(), uki.fkbb(),
                       aaup.gult(), cks.baaf(), jst.csfb(), eyr.bsfb(), qyl.erhv(), "asph", few.btpv(), vvg.fszv()
                   };
    }

    public EnumParser.LayoutStrategy __nedb10ecd5047aa3856c836ef()
    {
        // Reads the same "ascw" property as GetBrush, cast to a different enum type.
        return (EnumParser.LayoutStrategy) gbso("ascw").fxcl();
    }

    public obx GetResource()
    {
        return this.resource;
    }

    public void __n4ddc8ebe5d6f06b65e5ccaa8(obx value)
    {
        this.resource = value;
    }

    public uki GetFormat()
    {
        uki rst = aspd(uki.fkbb()) as uki;
        // When the property is absent or of another type a new uki is returned, and it is not
        // stored on the element.
        return rst ?? new uki();
    }

    public EnumParser.AnchorPosition GetBrush()
    {
        return (EnumParser.AnchorPosition) gbso("ascw").fxcl();
    }

    public float GetFloatPropertyA()
    {
        return (float) gbso("ascv").fxcl();
    }

    public float GetFloatPropertyB()
    {
        return (float) gbso("asaph").fxcl();
    }

    public float __ndabc12acdee5bfaf7f9a495f()
    {
        return (float) gbso("asdc").fxcl();
    }

    public float GetFloatPropertyD()
    {
        return (float) gbso("asasct").fxcl();
    }

    public float GetFloatPropertyE()
    {
        return (float) gbso("ascb").fxcl();
    }

    public float GetFloatPropertyF()
    {
        return (float) gbso("ascc").fxcl();
    }

    public float GetFloatPropertyG()
    {
        return (float) gbso("ascd").fxcl();
    }

    public float GetFloatPropertyH()
    {
        return (float) gbso("asstl").fxcl();
    }

    public int GetIntProperty()
    {
        return (int) gbso("ascx").fxcl();
    }

    public SizeF GetSize()
    {
        // Always reports an empty size, and SetSize discards its argument.
        return SizeF.Empty;
    }

    public void SetSize(SizeF value)
    {
    }

    public void DrawImage(mdq cxo, PointF pt, SizeF sz)
    {
        // The yzc part comes from this element's own property or, failing that, from the vvg
        // part's properties; the yzc and wdh parts draw into sam in that order.
        yzc tag = aspd(yzc.gkro()) as yzc;
        vvg chd = aspd(vvg.fszv()) as vvg;
        cio sam = new cio();
        if (tag == null && chd != null)
        {
            tag = chd.bqsn().gbsf(yzc.gkro()) as yzc;
        }

        if (tag != null)
        {
            tag.gkrt(sam, pt, sz, 0.0f, pei.gjsk_unprocessed, false);
        }

        if (aspd(wdh.fusk()) is wdh bool_spann)
        {
            bool_spann.fusl(sam, pt, sz, 0.0f, pei.gjsk_unprocessed, false);
        }

        // Only when the target's dhbk() is true and a jst property exists is a rectangle at pt
        // with size sz added to the container.
        if (cxo.dhbk() && aspd(jst.csfb()) is jst)
        {
            qzt root = new qzt();
            amf model = new amf();
            model.akhz(new RectangleF(pt, sz));
            root.__nc7f6e66669198df7a97c2646(model);
            model.akhs(true);
            root.__n8bd4dc34e95be5e1f1cee1df(new wbc(dbf.bdvt));
            sam.__nc7f6e66669198df7a97c2646(root);
        }

        // The container is handed to the target even when none of the parts added anything.
        cxo.dhbd(sam);
    }

    internal override bool __n7920e975bd8425f3a110938e()
    {
        return true;
    }
}
