/*
 * Splits the element's space-separated value into tokens and adds one child object per recognised
 * token to the owner's cqmk collection under a fixed key.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StrokeElement : ResourceBase
{
    /// <summary>
    /// Color, dash pattern, enabled flag and width keep these defaults here, since Parse does not
    /// set them.
    /// </summary>
    public Color Color = Color.White;
    public DashStyle DashPattern;
    public bool Enabled;
    public float Width = 1f;

    public StrokeElement(string value, ActionBase3 owner)
    {
        ancq = value;
        anco = owner;
        anct = false;
        ancv = false;
    }

    public override void Attach(ActionBase3 parent) { }

    public override void Parse()
    {
        // The literal value URPM is first replaced by a style value read from the owner's bnfe for
        // the given namespace, and that result is what gets split.
        if (ancq.Equals("URPM"))
        {
            ancq = DocumentLoader2.GetStyleValue(anco.bnfe, "http://schemas.microsoft.com/office/drawing/2010/main");
        }
        // Tokens are pushed and then popped, so they are handled last to first: for "1 PLC" the
        // PLC descriptor is added before the numeric one. Blank parts are dropped.
        var stack = new Stack();
        var parts = StreamCopier.bepo(ancq, new[] { ' ' });
        foreach (var part in parts)
        {
            if (part.Trim().Length > 0)
            {
                stack.Push(part);
            }
        }
        while (stack.Count > 0)
        {
            var token = stack.Pop() as string;
            // Checks run in this order and the first match wins; a token that matches none of them
            // is ignored.
            if (DocumentLoader2.IsNumericValue(token))
            {
                var descriptor = new OperatorDescriptor(token, anco);
                descriptor.ancr = Formatter.cung("ListNum", token).ToString();
                anco.cqmk.Add("ListNum", descriptor);
            }
            else if (StrokeStyleBase.IsKnownStyle(token))
            {
                var provider = new FontKeyProvider(token, anco);
                provider.Parse();
                anco.cqmk.Add("ImageRecord", provider);
            }
            else if (FactoryProduct76.eiqd(token))
            {
                var product = new FactoryProduct32(token, anco);
                product.Parse();
                anco.cqmk.Add("TableId", product);
            }
            else if (token.Equals("PLC") || token.Equals("PLCF") || token.Equals("PLCs"))
            {
                var descriptor = new OperatorDescriptor(token, anco);
                if (token.Equals("PLC"))
                {
                    descriptor.ancr = "http://schemas.microsoft.com/office/druilengine/2016/main";
                }
                if (token.Equals("PLCF"))
                {
                    descriptor.ancr = "http://schemas.microsoft.com/office/druilengine/2019/headeraddon";
                }
                if (token.Equals("PLCs"))
                {
                    descriptor.ancr = "http://schemas.microsoft.com/office/druilengine/2018/cellimages";
                }
                anco.cqmk.Add("ListNum", descriptor);
            }
        }
    }
}
