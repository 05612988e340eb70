/*
 * Keeps one line-join attribute gathered from visited nodes. It applies that attribute to a
 * graphics state and writes it out followed by the code 114, which GetKeyName also renders.
 */
using Aspose.Pcl.Creader.Attr;

/// <summary>操作的线段组合方式</summary>
internal sealed class LineJoinStyleOption : AttributeValue2
{
    private Attribute3 lineJoinAttribute;

    /// <summary>设置相应的属性值</summary>
    public override void ApplyEntry(RenderContext2 graphicsState)
    {
        //如果有线段组合方式的属性
        if (lineJoinAttribute != null)
        {
            //获取属性的值
            int val = GetIntValue(lineJoinAttribute);

            //将属性值转换为线段组合方式
            BreakClass joinStyle = LineBreakTables.ToBreakClass(val);

            //设置线段组合方式
            ((IIndexedCollection)graphicsState).__nc6801e9380e9b8c4367ff749().__neadaaedd2d7a054630fbece3(joinStyle);
        }
    }

    /// <summary>返回相应操作符的字符串表示</summary>
    public override string GetKeyName() => ToHexString(114);

    /// <summary>添加相应的PDF操作</summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 writer)
    {
        // The attribute is written before the code, so the operand comes ahead of its operator in
        // the output.
        WriteAttribute(lineJoinAttribute, writer);
        writer.godk(114);
    }

    /// <summary>收集属性值</summary>
    protected internal override void VisitNode(Attribute3 attr)
    {
        // Only an attribute named LineJoinStyle is kept, and a later match replaces an earlier
        // one; other attributes leave the field unchanged.
        if (attr.gfnf() == AttrName.LineJoinStyle)
        {
            lineJoinAttribute = attr;
        }
    }

    /// <summary>获取线段组合方式</summary>
    public Attribute3 GetLineJoinStyle()
    {
        return lineJoinAttribute;
    }

    /// <summary>设置线段组合方式</summary>
    public void SetLineJoinStyle(Attribute3 value)
    {
        lineJoinAttribute = value;
    }
}
