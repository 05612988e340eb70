/*
 * Renders an inline image whose content comes either from raw page bytes or from a single page
 * object given through SetItems. WriteBody emits the bytes when they are present and otherwise the
 * page object. RunCore pops the pending inline image from the visitor's stack and, through
 * BuildResources, copies its entries into a new dictionary with its data stream attached. It then
 * renders that dictionary to a bitmap, sets the result as the stroke paint, and adds the reported
 * amount to a running total on the visitor.
 */
using System.Collections.Generic;
using System.IO;
using SelneNo;
using DraneZo.Operators;

internal sealed partial class PageRenderer2 : ContentOperatorBase2
{
    private byte[] pageBytes;
    private INumericValue pageDictionary;

    public PageRenderer2(byte[] a) : this() { SetPageBytes(a); }

    public byte[] GetPageBytes() { return this.pageBytes; }

    private void SetPageBytes(byte[] a) { this.pageBytes = a; }

    public INumericValue GetPageDictionary() { return this.pageDictionary; }

    private void SetPageDictionary(INumericValue a) { this.pageDictionary = a; }

    /// <summary>
    /// Raw bytes take priority, so the page object is written only when no bytes were loaded.
    /// </summary>
    protected override void WriteBody(ContentWriter a)
    {
        if (this.GetPageBytes() != null)
        {
            this.WriteBytes(a, this.GetPageBytes());
        }
        else
        {
            this.WriteItem(a, this.GetPageDictionary());
        }
    }

    /// <summary>
    /// Only a one-element list is accepted; any other count deactivates the operator and leaves the
    /// stored page object unchanged.
    /// </summary>
    public override void SetItems(System.Collections.Generic.List<IPdfObject> a)
    {
        if (a.Count == 1)
        {
            this.SetPageDictionary((INumericValue)a[0]);
        }
        else
        {
            this.isActive = false;
        }
    }

    /// <summary>
    /// A null array deactivates the operator without clearing previously stored bytes.
    /// </summary>
    public void LoadResources(byte[] a)
    {
        if (a != null)
        {
            this.SetPageBytes(a);
            this.isActive = true;
        }
        else
        {
            this.isActive = false;
        }
    }

    protected override void RunCore(OperatorVisitor a)
    {
        // BuildResources returns null when there was no inline image to pop, and then nothing is
        // rendered.
        ICompositeList hadColor = this.BuildResources(a, null);
        if (hadColor != null)
        {
            IPageDocument encodingType = PdfObjectFactory.eivu(hadColor);
            a.exow().__ncc8f885a532a31803cd3db92();
            double e;
            var bitmap = zar.glbp(a.exou().GetClipPath(), a.exox().__nab95ff09dff179b410a50091(), a.exow(), a.exou().__n05ed3febb5feedb750952b53().__ne2d1ad228e8832ca4a0314ab(), a.exou().__n05ed3febb5feedb750952b53().__n95e70658980202bafb85db97(), encodingType, true, false, a.exoo().bcks(), a.expl(), out e, null);
            // The final flag is true only when the document info exists and is an IShadingSource.
            var media = glt.cbhc(a.exou().GetClipPath(), bitmap, encodingType.GetDocumentInfo() != null ? encodingType.GetDocumentInfo() is IShadingSource ? true : false : false);
            a.exou().SetStrokePaint(media);
            // The out value e from rendering is added to the visitor's running total.
            a.exop().ewjf += e;
            a.exow().__ncc8f885a532a31803cd3db92();
        }
    }

    internal ICompositeList BuildResources(OperatorVisitor a, DraneZo.Resources b) { return this.BuildResources(a, null, b); }

    internal ICompositeList BuildResources(OperatorVisitor a, INodeInfo b, DraneZo.Resources c)
    {
        ICompositeList result = null;
        // An empty stack leaves result null.
        if (a.expc().Count > 0)
        {
            InlineImage imageAttributes = a.expc().Pop();
            if (imageAttributes != null)
            {
                if (b == null)
                {
                    // Resource choice falls through in order: the value from exot when both exot
                    // and that value are non-null, then exox, then a fresh empty PdfResources.
                    b = (a.exot() != null) ? ((a.exot().__n9eb8d0ff565465ebda8fa491() == null) ? ((a.exox() == null) ? new PdfResources() : a.exox()) : a.exot().__n9eb8d0ff565465ebda8fa491()) : ((a.exox() == null) ? new PdfResources() : a.exox());
                }
                result = PdfObjectFactory.eirv(b);
                PdfObjectFactory.eiro(b, b.XrefTable().__n35b0b83e9e824984a916efc6(), 0, result);
                AttributeMap<string, IPdfObject> vals = imageAttributes.GetEntries();
                foreach (string key in vals.Keys)
                {
                    IPdfObject imrObject = vals[key];
                    if (key == StringDecoder.cnxq(-1297997213) && imrObject.IsHidden())
                    {
                        INamedValue pxw = imrObject.GetItems();
                        // When the factory cannot resolve the hidden entry directly, the name is
                        // looked up first in exox's collection and then in the supplied resources;
                        // if neither has it, the original entry is kept.
                        if (!PdfObjectFactory.eiun(pxw, out IImageData colorSpace))
                        {
                            if (a.exox() != null && a.exox().__n72cddd383522c3145911847b() != null && a.exox().__n72cddd383522c3145911847b().__n2df2806579443dbb33beeca3(pxw))
                            {
                                imrObject = a.exox().__n72cddd383522c3145911847b().__n4c1d6aede4ea4afbe74f034e(pxw);
                            }
                            else if (c != null && c.hcmi().__n72cddd383522c3145911847b().__n2df2806579443dbb33beeca3(pxw))
                            {
                                imrObject = c.hcmi().__n72cddd383522c3145911847b()[pxw];
                            }
                        }
                    }
                    ((IDictionaryNode)result).AddByName(key, imrObject);
                }
                // The data stream comes from the page object when one is set, otherwise from a
                // MemoryStream over pageBytes, so one of the two must be non-null.
                result.GetItems2().__n44f0a7dc0a326c28259d3db5(ObjectRegistry.asyu(((IDictionaryNode)result).__n4c1d6aede4ea4afbe74f034e(StringDecoder.cnxq(-1297996903))), result, this.GetPageDictionary() != null ? this.GetPageDictionary().__nf92eacd939f7ccab2c97078a() : new System.IO.MemoryStream(this.GetPageBytes()));
                ((IDictionaryNode)result).AddByName(StringDecoder.cnxq(-1297996671), PdfObjectFactory.eirm(StringDecoder.cnxq(-1298026109)));
            }
        }
        return result;
    }


    public override DraneZo.Operator __n71e9871cade7e3989f6eb91e(int id) { return new DraneZo.Operators.EI(id, this); }
}
