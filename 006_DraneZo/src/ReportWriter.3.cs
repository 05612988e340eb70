/*
 * Renderer that appends its output as text to Output.agvw. It writes fixed fragments for the page
 * header, page open and page close, and around each line group. It also writes a tag built for
 * each TextLine and one width entry for each item of a LayoutContext. Widths are multiplied by
 * scale, which defaults to 1.05. Scale can be set or read through the keyed SetNumber, SetValue,
 * GetAttribute and __n03d07343ffdebd004d777a31 overrides. There, key 1823963354 selects scale, key
 * 4393399 selects Output, and other keys go to the base class.
 */
using System;

internal sealed class ReportWriter : Renderer
{
    public Output Output;
    public double scale = 1.05;

    public ReportWriter(Output output) : base(default(mpf))
    {
        ReportWriter.Initialize(this, output);
    }

    protected static void Initialize(ReportWriter element, Output output)
    {
        // Scale is set before Renderer.cqrx runs, so it already holds its default during that
        // call.
        element.scale = 1.05d;
        Renderer.cqrx(element);
        element.Output = (output);
    }

    public override void __n7b469d3dfeccc16ce8323b5d(PageModel page)
    {
        // Thirteen fixed fragments in this order; the ninth and the twelfth are the same fragment.
        Output.agvw.Append(StringDecoder.cnxq(-1296687389));
        Output.agvw.Append(StringDecoder.cnxq(-1296687363));
        Output.agvw.Append(StringDecoder.cnxq(-1296687438));
        Output.agvw.Append(StringDecoder.cnxq(-1296687610));
        Output.agvw.Append(StringDecoder.cnxq(-1296687593));
        Output.agvw.Append(StringDecoder.cnxq(-1296687158));
        Output.agvw.Append(StringDecoder.cnxq(-1296687169));
        Output.agvw.Append(StringDecoder.cnxq(-1296687272));
        Output.agvw.Append(StringDecoder.cnxq(-1296687336));
        Output.agvw.Append(StringDecoder.cnxq(-1296688913));
        Output.agvw.Append(StringDecoder.cnxq(-1296688946));
        Output.agvw.Append(StringDecoder.cnxq(-1296687336));
        Output.agvw.Append(StringDecoder.cnxq(-1296689019));
    }

    public override void WriteOpen(PageModel page)
    {
        Output.agvw.Append(StringDecoder.cnxq(-1296688997));
    }

    public override void __nab04d234f07beca575f3cc44(LayoutContext context)
    {
        Output.agvw.Append(StringDecoder.cnxq(-1296689047));
        Output output = Output;
        string content = context.__n25d2738382dc38f2f5446a19();
        // The context text passes through etu.bren before it is appended, unlike the fixed
        // fragments around it.
        output.agvw.Append(etu.bren(content));
        Output.agvw.Append(StringDecoder.cnxq(-1296689084));
        if (context.gsgj.dwmw > 0)
        {
            int count = context.gsgj.dwmw;
            for (int i = 0; i < count; i++)
            {
                // Each gsgj item gives its aqzt times scale, rounded up to a whole number; with
                // the default scale an aqzt of 10 gives 10.5 and so 11, and 10.5 gives 11.025 and
                // so 12.
                int width = (int)Math.Ceiling(((brp)context.gsgj[i]).aqzt * this.scale);
                string value = Formatter.dwhw(Formatter.dwhw(StringDecoder.cnxq(-1296689064), Formatter.dwhs(width)), StringDecoder.cnxq(-1296689141));
                Output.agvw.Append(etu.bren(value));
            }
        }
    }

    public override void WriteClose(PageInfo page)
    {
        Output.agvw.Append(StringDecoder.cnxq(-1296689129));
    }

    public override void WriteNode(TextLine textElement, object gStateD, bool onPath)
    {
        // Nothing is written when dvoq is null. Otherwise the order is: the group fragment, then
        // for text on a path a tag for the first element of the group's
        // __n99d22120438ef001f8f609b8() list, then this line's tag, then WriteStart's fragment.
        if (textElement.dvoq != null)
        {
            this.__n1907cda08eebf789becb4946(textElement.__n5654260ea5eebb6a4d410cc6());
            if (onPath)
            {
                this.WriteTag((TextLine)textElement.__n5654260ea5eebb6a4d410cc6().__n99d22120438ef001f8f609b8()[0], gStateD);
            }
            this.WriteTag(textElement, gStateD);
            this.WriteStart(textElement.__n5654260ea5eebb6a4d410cc6());
        }
    }

    public override void WriteTag(TextLine obj, object gStateD)
    {
        string itemName = null;
        // The extra item name is used only when gjdx has more than one entry; a null or
        // single-entry gjdx gives an empty name.
        if (obj.gjdx != null && obj.gjdx.dwmw > 1)
        {
            itemName = StringDecoder.cnxq(-1296688650);
        }
        else
        {
            itemName = string.Empty;
        }

        // Joins, in order, a prefix, the item name, a fragment, the line's
        // __n76a18a7252b75bf9e339541e() text, another fragment, the psv.efgm result for rkt.euga
        // and a final fragment.
        string value = Formatter.dwhw(Formatter.dwhw(Formatter.dwhw(Formatter.dwhw(Formatter.dwhw(Formatter.dwhw(StringDecoder.cnxq(-1296688689), itemName), StringDecoder.cnxq(-1296688679)), obj.__n76a18a7252b75bf9e339541e()), StringDecoder.cnxq(-1297770220)), psv.efgm(rkt.euga, obj, false)), StringDecoder.cnxq(-1296688720));
        Output.agvw.Append(etu.bren(value));
    }

    public override void __n1907cda08eebf789becb4946(LineGroup group)
    {
        Output.agvw.Append(StringDecoder.cnxq(-1296688757));
    }

    public override void WriteStart(LineGroup group)
    {
        Output.agvw.Append(StringDecoder.cnxq(-1296688742));
    }

    public override double SetNumber(string name, int key, double value, bool inline)
    {
        // Only key 1823963354 is handled here, storing the number as scale; every other key goes
        // to the base.
        switch (key)
        {
            case 1823963354:
                this.scale = value;
                return value; }
        return base.SetNumber(name, key, value, inline);
    }

    public override object SetValue(string name, int key, object value, bool inline)
    {
        switch (key)
        {
            case 1823963354:
                // Formatter.dwhf converts the object before the cast to double. For key 4393399, a
                // non-null value that is not an Output throws InvalidCastException.
                this.scale = (double)Formatter.dwhf(value);
                return value;
            case 4393399:
                this.Output = ((Output)value);
                return value; }
        return base.SetValue(name, key, value, inline);
    }

    public override object GetAttribute(string name, int key, bool serialization, bool clone, bool processedFlow)
    {
        // Keys other than scale and Output return a new zcf built from this renderer, a fixed name
        // and the same key, so each call gives a fresh object.
        switch (key)
        {
            case 2090445131: return new zcf(this, StringDecoder.cnxq(-1296693260), 2090445131);
            case 1504697027: return new zcf(this, StringDecoder.cnxq(-1296693467), 1504697027);
            case 1398426177: return new zcf(this, StringDecoder.cnxq(-1296693444), 1398426177);
            case 1823963354: return this.scale;
            case 913112196: return new zcf(this, StringDecoder.cnxq(-1296693731), 913112196);
            case 864405661: return new zcf(this, StringDecoder.cnxq(-1296693357), 864405661);
            case 4393399: return this.Output;
            case 700686408: return new zcf(this, StringDecoder.cnxq(-1296693485), 700686408);
            case 533615005: return new zcf(this, StringDecoder.cnxq(-1296695238), 533615005);
            case 1389462038: return new zcf(this, StringDecoder.cnxq(-1296695260), 1389462038); }
        return base.GetAttribute(name, key, serialization, clone, processedFlow);
    }

    public override double __n03d07343ffdebd004d777a31(string name, int key, bool inline, bool graphicsState)
    {
        switch (key)
        {
            case 1823963354: return this.scale; }
        return base.__n03d07343ffdebd004d777a31(name, key, inline, graphicsState);
    }

    public override void AddNames(ObjectList<string> list)
    {
        // These two names come before those added by the base class.
        list.dwnh(StringDecoder.cnxq(-1296688795));
        list.dwnh(StringDecoder.cnxq(-1297316762));
        base.AddNames(list);
    }
}
