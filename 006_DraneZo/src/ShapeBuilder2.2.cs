/*
 * Builds a LayoutBox2 for one shape item from the ShapeSource held in galu, moved by offsets taken
 * from the source's style. GetShapeItems builds this box and passes it to ezxj before the base
 * class produces the item list. Subclasses supply the ArgumentSet through CreateArguments, and
 * BuildLayoutBox wraps it together with the source's mask.
 */
using System.Collections.Generic;

internal abstract class ShapeBuilder2 : ElementHost
{
    protected abstract ArgumentSet CreateArguments();

    private LayoutBox2 BuildLayoutBox(int index)
    {
        var pane = (ShapeSource)galu;

        var pointsSize = new System.Drawing.Size(pane.__nb4f3030433762e19e668dc3b(index), pane.__n90fcf5b0ba1b4bbcef960f35(index));
        var mask = pane.bnsh();
        var paneRec = new ShapeLayout(pane, this, pointsSize);
    
        var boundedness = paneRec.ejnd();
        var style = pane.aufh();
        ezxk(style);      
        // The Y offset is the style's slot-0 value plus the item count of slot 0.
        var toolTipY = style.EvaluateValue(0, false, this);
        toolTipY += style.CountSlotItems(0, false);
        boundedness.Y += toolTipY;
  
        // Bit 0 of mask chooses the slot for the X offset, but -1 is sent to slot 2 even though
        // its bit 0 is set. So mask 4 or -1 uses slot 2, and mask 5 uses slot 3.
        if (mask == -1 || (mask & 1) == 0) 
        {
            var toolTipHeight = style.EvaluateValue(2, false, this);
            toolTipHeight += style.CountSlotItems(2, false);
            boundedness.X += toolTipHeight;
        }
        else 
        {
            var toolTipWidth = style.EvaluateValue(3, false, this);
            toolTipWidth += style.CountSlotItems(3, false);
            boundedness.X += toolTipWidth;
        }
    
        var graphs = CreateArguments();

        LayoutHelper.agem(graphs, pane.__n778e4ef03615385c4998a8ce()); 
        LayoutHelper.agen(graphs, pane.__n172f7ab4e214864383e712b5());
    
        this.fovn(graphs); 
        var pane2 = new LayoutBox2(graphs, mask);

        LayoutHelper.agel(pane2, pane.__nc9796836c4fc2559df0c98e3());
        LayoutHelper.agen(pane2, pane.__n172f7ab4e214864383e712b5());
        LayoutHelper.agem(pane2, pane.__n778e4ef03615385c4998a8ce());
        pane2.anuo(paneRec.ejne().Width);
        pane2.anuq(paneRec.ejne().Height); 

        pane2.SetBounds(boundedness);
        pane2.SetHasBounds(paneRec.ejng()); 
        pane2.epsm(0);

        LayoutHelper.agdw(pane2, style, false, false, false, false, this); 
        LayoutHelper.agea(pane2, style, false, false, false, false, this);
        LayoutHelper.aged(pane2, style, this);
        return pane2;
    }
    
    public override System.Collections.Generic.List<IShapeLayer> GetShapeItems(ShapeStyle4 shapeStyle, int index)
    {
        // Integer division turns the opacity into the index, so 2500 gives 2. After the base call,
        // one item is appended to the first entry of the result. That entry must be an ItemList3,
        // or the cast throws InvalidCastException.
        var pane = BuildLayoutBox(shapeStyle.GetOpacity() / 1000);

        ezxj(pane);

        var t = base.GetShapeItems(shapeStyle, index);

        var items = (ItemList3)t[0];
        items.Add(new EventArgsLite(0, 0, 0, new ItemCallbackImpl(this, null), false));

        return t;
    }

    protected override ChildElement3 __ne89bbaf18ab0841ad50934a2(ShapeStyle4 shapeStyle)
    {
        var pane = (ShapeSource)galu;
        return new ChildElement3(__n16e33fe4304808d5555e967d(shapeStyle).anus(), pane.aufj(), pane.aufk(), pane.aufl(), pane.aufm(), shapeStyle.GetTransform());
    }

    /// <summary>
    /// Kinds 7 and 8 read the element's two size values, so for them element must be a ShapeSource.
    /// Kind 12 ignores element, and every other kind goes to the base class.
    /// </summary>
    public override int GetDimension(int kind, ElementBase4 element)
    {
        switch (kind)
        {
            case 7:
                {
                    return ((ShapeSource)element).__nb4f3030433762e19e668dc3b();
                }
            case 8:
                {
                    return ((ShapeSource)element).__n90fcf5b0ba1b4bbcef960f35();
                }
            case 12:
                {
                    return __n16e33fe4304808d5555e967d(null).__n0a773f2aafa6813bb3dbea3d();
                }
            default:
                {
                    return base.GetDimension(kind, element);
                }
        }
    }
}
