/*
 * Holds an ago model in asmj for a document. Models that are kmb references pointing into another
 * document are rebuilt against this holder's document on import; other models are stored as given.
 * GetModel and SetModel call gacd and the model's agyo before handing out or storing a model. A
 * shallow copy shares the source's model, while a deep copy clones plain models with acjz and
 * reimports references.
 */
using System;

using System.Xml;

internal sealed partial class ModelHolder : arq

{

    internal ModelHolder(Document2 document, ago model) : base(document)

    {

        if (model == null) throw new ArgumentException(string.Format(StringTable.ypf(1421977165), StringTable.ypf(1422291109), StringTable.ypf(1421897512)));

        asmj = ImportModel(model);

    }



    internal override void ReadXml(XmlElement element)

    {

        asmj = ago.agyk(gabv, XmlHelper.atpp(element, StringTable.ypf(1422291109), true));

        base.ReadXml(element);

    }



    internal override void Accept(IShapeVisitor visitor)

    {

        // Only fjzz is called; the model is not visited.
        visitor.fjzz(this);

    }



    public ago GetModel()

    {

        gacd();

        asmj.agyo();



        return asmj;

    }



    public void SetModel(ago model)

    {

        gacd();

        model.agyo();

        asmj = model;

    }



    internal override void Prepare()

    {

        GetModel();

        base.Prepare();

    }



    public ModelHolder CreateCopy() => (ModelHolder)this.acjz(true, this.gabv);



    internal override ExpressionVisitor CreateCopy(bool deep, Document2 document)

    {

        gacd();

        var copy = new ModelHolder(document);



        if (deep) copy.CopyModelDeepFrom(this);

        else copy.CopyModelFrom(this);

        copy.acpn(this);



        return copy;

    }



    internal override void CopyModelFrom(ExpressionVisitor source) => asmj = ((ModelHolder)source).asmj;



    internal override void CopyModelDeepFrom(ExpressionVisitor source)

    {

        var holder = (ModelHolder)source;

        // Non-reference models are cloned directly.
        if (!(holder.asmj is kmb))

        {

            asmj = holder.asmj.acjz();

            return;

        }

        asmj = ImportModel(holder.GetModel());

    }



    private ago ImportModel(ago model)

    {

        if (!(model is kmb)) return model;

        var reference = (kmb)model;

        // A reference whose cqut().fuui is another document has its target mapped into this
        // document through vmu.fuun, keeping cquu() and agyh; a reference already in this document
        // is returned as is.
        if (reference.cqut().fuui != this.gabv) return new kmb(vmu.fuun<wvv>(gabv, reference.cqut()), reference.cquu(), reference.agyh);



        return reference;

    }



    internal override void Release()

    {

        // The model is released before the base.
        asmj.acxa();

        base.Release();

    }

}
