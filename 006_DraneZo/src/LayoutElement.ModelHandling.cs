/*
 * Ties a layout element to an XpsElement model held through a wrd wrapper in aowi, which is read,
 * registered and replaced through gabv.fedy. Every way of setting the model rejects null with an
 * ArgumentException. Visiting walks the wrapper before the base content. Copying either shares the
 * source's model or clones it into the target document.
 */
using System;

using System.Xml;

internal sealed partial class LayoutElement : ImageLayerBase

{

    internal LayoutElement(Document2 document, XpsElement model, System.Drawing.RectangleF bounds, System.Drawing.RectangleF clip) : base(document, bounds, clip)

    {

        EnsureModel(model);

        ApplyModel(model);

    }



    internal override void ReadXml(XmlElement element)

    {

        gabv.fedy.bmdm<wrd>(this, element, ref aowi, StringTable.ypf(1421977338));

        base.ReadXml(element);

    }



    internal override void Accept(IShapeVisitor visitor)

    {

        // fkab and fkac bracket the visit of the wrapper and the base content, in that order.
        visitor.fkab(this);

        this.Visit(visitor);

        visitor.fkac(this);

    }



    internal override void Visit(IShapeVisitor visitor)

    {

        aowi.dnbk(visitor);

        base.Visit(visitor);

    }



    private wrd GetModelWrapper()

    {

        return this.gabv.fedy.bmdn<wrd>(aowi);

    }



    private void SetModelWrapper(wrd wrapper)

    {

        EnsureModel(wrapper.gare());

        this.gabv.fedy.bmdp<wrd>(this, ref aowi, StringTable.ypf(1421977338), wrapper);

    }



    public XpsElement GetModel()

    {

        // Returns null when no wrapper has been registered yet.
        return GetModelWrapper() != null ? GetModelWrapper().gare() : null;

    }



    private void ApplyModel(XpsElement model)

    {

        EnsureModel(model);

        // The first call registers a new wrapper; later calls hand the model to the existing
        // wrapper through garf, so the registered wrapper stays the same.
        if (GetModelWrapper() == null)

            SetModelWrapper(new wrd(model, gabv));

        else

            GetModelWrapper().garf(model);

    }



    public void SetModel(XpsElement model) => ApplyModel(model);



    internal override void Prepare()

    {

        EnsureModel(GetModelWrapper().gare());

        base.Prepare();

    }



    private void EnsureModel(XpsElement model)

    {

        if (model == null) throw new ArgumentException(string.Format(StringTable.ypf(1421981643), StringTable.ypf(1421977338), StringTable.ypf(1421895561)));

    }



    internal override void SetVisible(bool visible = true) => GetModelWrapper().agzc(visible);



    internal override void PropagateFlags(EvalResult result, ResourceKind kind, bool propagate = true)

    {

        // Clears the za bit, if set, before passing the flags on; for example, za combined with
        // another kind reaches the children as that other kind alone.
        if ((kind & ResourceKind.za) == ResourceKind.za) kind ^= ResourceKind.za;

        foreach (var child in gacc()) ((ExpressionVisitor)child).bdxs(result, kind, propagate);

    }



    public LayoutElement CreateCopy() => (LayoutElement)this.acjz(true, this.gabv);



    internal override ExpressionVisitor CreateCopy(bool deep, Document2 document)

    {

        gacd();

        var copy = new LayoutElement(document);



        if (deep) copy.CopyModelDeepFrom(this);

        else copy.CopyModelFrom(this);

        // acpn copies the remaining state after the model, and gaby is then cleared on the copy.
        copy.acpn(this);

        copy.gaby = null;



        return copy;

    }



    internal override void CopyModelFrom(ExpressionVisitor source)

    {

        var element = (LayoutElement)source;

        ApplyModel(element.GetModel());

        base.CopyModelFrom(source);

    }



    internal override void CopyModelDeepFrom(ExpressionVisitor source)

    {

        var element = (LayoutElement)source;

        // The model is cloned with acjz into this element's document; a source without a model
        // leaves this element's model unchanged.
        if (element.GetModel() != null) ApplyModel((XpsElement)element.GetModel().acjz(true, gabv, null, -1));

        base.CopyModelDeepFrom(element);

    }



    internal override void Release()

    {

        // The wrapper is released before the base.
        aowi.dnbm();

        base.Release();

    }

}
