/*
 * Paints an image placement onto a PDF page. The image stream is registered under a fresh name in
 * a resource sub-dictionary of the page. The content stream then gets a saved graphics state, a
 * matrix, a Do for that name and a restore.
 */
using DraneZo;
using Operators = DraneZo.Operators;

internal sealed class ImageDrawing : PlacedItem
{
    private ImagePlacement placement;

    public ImageDrawing(PageContent c, ImagePlacement p) : base(c)
    {
        placement = p;
    }

    internal override Rectangle GetBounds()
    {
        return placement.Rectangle;
    }

    private string RegisterImage(Page P, XImage I)
    {
        INamedValueMap dictionary;
        IChannelState dictionary2;
        if (!P.Resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250535)))
        {
            dictionary = new DictionaryNode((DocumentContext)P.Resources.GetDictionary());
            dictionary2 = new LazyPdfObject((DocumentContext)P.Resources.GetDictionary(), P.Resources.GetDictionary().GetDocument().NextObjectNumber(), 0, (IStreamObject)dictionary);
            P.Resources.GetDictionary().AddChild(StringDecoder2.GetString(1580250535), (IStreamObject)dictionary2);
        }
        else
        {
            dictionary = P.Resources.GetDictionary()[StringDecoder2.GetString(1580250535)].AsDictionary();
        }
        // A name is the prefix plus the first free number counting from 1: with prefix1 and
        // prefix2 already present, prefix3 is used. Each call adds a new entry, even for an image
        // that was drawn before.
        int num = 1;
        string text = StringDecoder2.GetString(1580461630);
        while (dictionary.ContainsKey(text + num))
        {
            num++;
        }
        PdfStream dictionary3 = P.EngineContext.GetRegistry().Register((IStreamObject)I.Stream).GetAbma();
        dictionary.AddChild(text + num, new LazyPdfObject((DocumentContext)P.Resources.GetDictionary(), P.Resources.GetDictionary().GetDocument().NextObjectNumber(), 0, (IStreamObject)dictionary3));
        return text + num;
    }

    protected override void DrawOnPage(Page P, double yOffset)
    {
        string paramName = RegisterImage(P, placement.Image);
        P.GetContentOperators().Add(new Operators.GSave());
        // The image occupies the unit square, so this matrix scales it to the rectangle's width
        // and height and moves its corner to LLX and yOffset. GSave and GRestore keep that change
        // local to this image.
        P.GetContentOperators().Add(new Operators.ConcatenateMatrix(new Matrix(placement.Rectangle.Width, 0, 0, placement.Rectangle.Height, placement.Rectangle.LLX, yOffset)));
        P.GetContentOperators().Add(new Operators.Do(paramName));
        P.GetContentOperators().Add(new Operators.GRestore());
    }
}
