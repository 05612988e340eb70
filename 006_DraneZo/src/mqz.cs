/*
 * Represents an apt path element that adds an origin point, a target point and start and end
 * widths. Values come from constructor arguments or from XML attributes. Widths must be strictly
 * positive, which the setters enforce and which __nc27fb77d16b3516c2251e51b checks after the XML
 * constructor reads them. CreateCopy builds an empty instance, lets the base copy deeply or
 * shallowly and then copies the four fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed partial class mqz : apt
{
    internal mqz(qqz drawingElements, List<big> points, PointF origin, PointF target, float startWidth, float endWidth)
      : base(drawingElements, points)
    {
        // Widths start at zero and are then overwritten; this constructor does not validate them,
        // so a zero width remains until a setter or __nc27fb77d16b3516c2251e51b checks it.
        this._startWidth = 0.0f;
        this._endWidth = 0.0f;
        this._origin = origin;
        this._target = target;
        this._startWidth = startWidth;
        this._endWidth = endWidth;
    }

    internal mqz(qqz drawingElements, List<big> points)
      : base(drawingElements, points)
    {
        this._startWidth = 0.0f;
        this._endWidth = 0.0f;
    }

    internal mqz(XmlElement element, qqz parent)
      : base(element, parent)
    {
        this._startWidth = 0.0f;
        this._endWidth = 0.0f;
        // The attributes must be read before validation, because validation checks the width
        // fields these reads fill; a width read as the 0.0 default fails that check.
        this.__nf7af13835b9e1458e3bb822a(element);
        this.__nc27fb77d16b3516c2251e51b();
    }

    internal override void __nf7af13835b9e1458e3bb822a(XmlElement element)
    {
        this._origin = gwm.byjo(element, kgl.cqek(-2018045171), true);
        this._target = gwm.byjo(element, kgl.cqek(-2018287653), true);
        this._startWidth = gwm.byji(element, kgl.cqek(-2018287632), 0.0f, true);
        this._endWidth = gwm.byji(element, kgl.cqek(-2018287642), 0.0f, true);
        base.__nf7af13835b9e1458e3bb822a(element);
    }

    internal override void __n3a740158c3b4c2805edbd2f7(kah visitor)
    {
        visitor.__nfa416af5b870ed82418ecfd7(this);
    }

    public PointF GetOrigin()
    {
        PointF point = this._origin;
        return point;
    }

    public void SetOrigin(PointF value)
    {
        this._origin = value;
    }

    public PointF GetTarget()
    {
        PointF point = this._target;
        return point;
    }

    public void SetTarget(PointF value)
    {
        this._target = value;
    }

    public float GetStartWidth()
    {
        float num = this._startWidth;
        return num;
    }

    public void SetStartWidth(float value)
    {
        this.ValidateStartWidth(value);
        this._startWidth = value;
    }

    public float GetEndWidth()
    {
        float num = this._endWidth;
        return num;
    }

    public void SetEndWidth(float value)
    {
        this.ValidateEndWidth(value);
        this._endWidth = value;
    }

    internal override void __nc27fb77d16b3516c2251e51b()
    {
        this.ValidateStartWidth(this.GetStartWidth());
        this.ValidateEndWidth(this.GetEndWidth());
        base.__nc27fb77d16b3516c2251e51b();
    }

    private void ValidateStartWidth(float value)
    {
        // Zero counts as invalid: a width of 0.0 throws, while 0.1 passes.
        bool flag = value <= 0.0f;
        if (flag)
            throw new ArgumentException(string.Format(kgl.cqek(-2018306571), kgl.cqek(-2018287632), kgl.cqek(-2018287839)));
    }

    private void ValidateEndWidth(float value)
    {
        bool flag = value <= 0.0f;
        if (flag)
            throw new ArgumentException(string.Format(kgl.cqek(-2018306571), kgl.cqek(-2018287642), kgl.cqek(-2018287839)));
    }

    public mqz CloneAsConnector()
    {
        mqz graphPath = (mqz)this.CreateCopy(true, this.dobh);
        return graphPath;
    }

    internal override oxn CreateCopy(bool deep, qqz parent)
    {
        this.dobo();
        // The copy starts with an empty point list; the deep or shallow base copy then transfers
        // state from this element.
        mqz graphPath = new mqz(parent, new List<big>());
        bool flag = deep;
        if (flag)
            graphPath.__nbfcae80a22545a0f42c297a6(this);
        else
            graphPath.__n6b5f1f0ed3e3588114a74ccf(this);
        graphPath.__ne04c060778e476d76d027586(this);
        return graphPath;
    }

    internal override void __ne04c060778e476d76d027586(oxn source)
    {
        mqz graphPath = (mqz)source;
        // Widths are copied directly, bypassing the setters' validation, so a copy keeps whatever
        // values the source holds.
        this._origin = graphPath._origin;
        this._target = graphPath._target;
        this._startWidth = graphPath._startWidth;
        this._endWidth = graphPath._endWidth;
        base.__ne04c060778e476d76d027586(graphPath);
    }
}
