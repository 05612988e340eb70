/*
 * Wraps one page node's dictionary and exposes its entries through typed accessors, each of which
 * looks a key up in that dictionary, unwraps it and converts it, returning null when the key is
 * absent. Resources, media box, crop box and one numeric entry are also searched along the chain
 * of nodes reached through Next when the page itself lacks them. Box rectangles, resources and the
 * contents wrapper are cached in fields on first read, so later dictionary edits stay invisible
 * until ClearCache resets them. Commit copies inherited or defaulted values into the page
 * dictionary so the page holds them directly.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceMap2 : IDocumentModel
{
    /// <summary>
    /// Page node whose dictionary every accessor reads; walking Next from it reaches the nodes
    /// searched for inherited values.
    /// </summary>
    private readonly IQueryNode node;
    
    /// <summary>
    /// The five box fields are caches filled lazily by the box accessors or by SetBox, and cleared
    /// by ClearCache and partly by Commit.
    /// </summary>
    private IRectangleNode artBox;
    
    private IRectangleNode bleedBox;
    
    private IRectangleNode cropBox;
    
    /// <summary>
    /// Built once by Contents and, unlike the other caches, never reset by ClearCache.
    /// </summary>
    private ITimeSource contents;
    
    private IRectangleNode mediaBox;
    
    private IDictionaryMap resources;
    
    private IRectangleNode trimBox;
    
    public ResourceMap2(IQueryNode node)
    {
        if (node == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844159340));
        }
        
        // Only a node whose IsEmpty returns true is accepted; any other node throws before the
        // field is assigned.
        if (!node.IsEmpty())
        {
            throw new ArgumentException(StringTable5.Lookup(-844159335));
        }
        
        this.node = node;
    }
    
    private INamedNodeCollection PageDictionary()
    {
        return (INamedNodeCollection)node.GetDictionary();
    }
    
    private PdfObject FindInherited(string key)
    {
        // The search starts at the node after the page, not the page itself, and ends at the end
        // of the chain or at a node whose dictionary reports IsNull.
        for (IQueryNode parent = node.Next(); parent != null && !parent.GetDictionary().IsNull(); parent = parent.Next())
        {
            INamedNodeCollection dictionary = parent.GetDictionary() as INamedNodeCollection;
            
            if (dictionary.Contains(key))
            {
                return dictionary.Get(key);
            }
            
            // Two consecutive nodes with the same id end the search with null instead of
            // revisiting the same node.
            if (parent.Next() != null && parent.GetId() == parent.Next().GetId())
            {
                return null;
            }
        }
        
        return null;
    }
    
    private PdfObject GetEntry(string key)
    {
        // Entries are unwrapped from their container before conversion, so callers get the stored
        // value rather than its wrapper.
        return NodeWalker.UnwrapContainer(PageDictionary().Get(key));
    }
    
    private bool HasEntry(string key)
    {
        // Tests presence only; a key mapped to a value that unwraps to null still counts as
        // present, which is why Resources also checks GetEntry for null.
        return PageDictionary().Contains(key);
    }
    
    /// <summary>
    /// Dispatches on name to one of five cached boxes; reset drops the cached rectangle so
    /// UpdateBox creates a fresh one owned by owner instead of editing the old one. Only the cache
    /// changes here, not the page dictionary. Any other name throws PdfException with the name in
    /// the message.
    /// </summary>
    public void SetBox(INodeContainer owner, string name, DraneZo.Rectangle rectangle, bool reset)
    {
        if (name == StringTable5.Lookup(-845035675))
        {
            if (reset)
            {
                trimBox = null;
            }
            
            UpdateBox(ref trimBox, owner, rectangle);
        }
        else if (name == StringTable5.Lookup(-845035657))
        {
            if (reset)
            {
                artBox = null;
            }
            
            UpdateBox(ref artBox, owner, rectangle);
        }
        else if (name == StringTable5.Lookup(-845035692))
        {
            if (reset)
            {
                bleedBox = null;
            }
            
            UpdateBox(ref bleedBox, owner, rectangle);
        }
        else if (name == StringTable5.Lookup(-845035618))
        {
            if (reset)
            {
                cropBox = null;
            }
            
            UpdateBox(ref cropBox, owner, rectangle);
        }
        else if (name == StringTable5.Lookup(-845035635))
        {
            if (reset)
            {
                mediaBox = null;
            }
            
            UpdateBox(ref mediaBox, owner, rectangle);
        }
        else
        {
            throw new DraneZo.PdfException(string.Format(StringTable5.Lookup(-844159156), name, StringTable5.Lookup(-844749392)));
        }
    }
    
    private void UpdateBox(ref IRectangleNode box, INodeContainer owner, DraneZo.Rectangle rectangle)
    {
        // With nothing cached, a new four-value rectangle is built from the corners.
        if (box == null)
        {
            box = PdfObjectFactory.CreateRectangle(owner, rectangle.LowerLeftX, rectangle.LowerLeftY, rectangle.UpperRightX, rectangle.UpperRightY);
            return;
        }
        
        // An existing box is edited in place in the order lower-left x, lower-left y, upper-right
        // x, upper-right y, so anything holding the same box object sees the new values; it needs
        // at least four items.
        List<PdfObject> items = box.GetItems();
        items[0] = (PdfObject)new PdfNumber(rectangle.LowerLeftX);
        box.GetItems()[1] = (PdfObject)new PdfNumber(rectangle.LowerLeftY);
        box.GetItems()[2] = (PdfObject)new PdfNumber(rectangle.UpperRightX);
        box.GetItems()[3] = (PdfObject)new PdfNumber(rectangle.UpperRightY);
    }
    
    public ITimeSource Contents()
    {
        // Built only when the key exists; otherwise null is returned and the next call tries
        // again.
        if (contents == null && HasEntry(StringTable5.Lookup(-845035717)))
        {
            contents = PdfObjectFactory.CreateTimeSource(GetEntry(StringTable5.Lookup(-845035717)).ToTextRange());
        }
        
        return contents;
    }
    
    public IDictionaryMap Resources()
    {
        // A cached dictionary wins even if the page dictionary has changed since it was built.
        if (resources != null)
        {
            return resources;
        }
        
        INamedNodeCollection dictionary = null;
        
        // The local entry is used only when it is present and non-null after unwrapping; otherwise
        // the chain of following nodes is searched.
        if (HasEntry(StringTable5.Lookup(-845047438)) && GetEntry(StringTable5.Lookup(-845047438)) != null)
        {
            dictionary = GetEntry(StringTable5.Lookup(-845047438)).AsDictionary();
        }
        else
        {
            PdfObject inherited = FindInherited(StringTable5.Lookup(-845047438));
            
            if (inherited != null)
            {
                dictionary = inherited.AsDictionary();
            }
        }
        
        if (dictionary != null)
        {
            resources = PdfObjectFactory.CreateDictionaryMap(dictionary);
        }
        else
        {
            // With no dictionary found anywhere, an empty one owned by the page node is created
            // and added to the page dictionary, so later calls and Commit find the key locally.
            INodeContainer owner = node;
            resources = PdfObjectFactory.CreateDictionaryMap(PdfObjectFactory.CreateDictionary(owner, null));
            resources.SetOwner(node);
            PageDictionary().Add(StringTable5.Lookup(-845047438), (PdfObject)resources);
        }
        
        return resources;
    }
    
    public IRectangleNode MediaBox()
    {
        if (mediaBox == null)
        {
            if (HasEntry(StringTable5.Lookup(-845035635)))
            {
                // A local entry that does not convert to an item list falls through to the
                // inherited search instead of failing.
                IItemList3 items = GetEntry(StringTable5.Lookup(-845035635)).AsItemList();
                
                if (items != null)
                {
                    mediaBox = PdfObjectFactory.CreateRectangle(items);
                }
            }
            
            if (mediaBox == null)
            {
                PdfObject inherited = FindInherited(StringTable5.Lookup(-845035635));
                
                if (inherited != null)
                {
                    mediaBox = PdfObjectFactory.CreateRectangle(inherited.AsItemList());
                }
            }
            
            // Still null after both lookups: SetMediaBox writes a Letter-size array into the page
            // dictionary and assigns mediaBox itself, so the field is set when returned.
            if (mediaBox == null)
            {
                SetMediaBox(PdfSize.Letter);
            }
        }
        
        return mediaBox;
    }
    
    public IRectangleNode CropBox()
    {
        // A local entry is used only if it converts to an item list; otherwise the inherited value
        // is tried.
        if (cropBox == null && HasEntry(StringTable5.Lookup(-845035618)) && GetEntry(StringTable5.Lookup(-845035618)).AsItemList() != null)
        {
            cropBox = PdfObjectFactory.CreateRectangle(GetEntry(StringTable5.Lookup(-845035618)).AsItemList());
        }
        else if (cropBox == null)
        {
            PdfObject inherited = FindInherited(StringTable5.Lookup(-845035618));
            
            if (inherited != null)
            {
                cropBox = PdfObjectFactory.CreateRectangle(inherited.AsItemList());
            }
        }
        
        if (cropBox != null)
        {
            return cropBox;
        }
        
        // The media box fallback is returned without being stored in cropBox; Commit depends on
        // this to tell a real crop box from the fallback.
        return MediaBox();
    }
    
    public IRectangleNode BleedBox()
    {
        // Bleed, trim and art boxes read only the page's own entry, never inherited ones, and fall
        // back to CropBox and through it to MediaBox.
        if (bleedBox == null && HasEntry(StringTable5.Lookup(-845035692)))
        {
            bleedBox = PdfObjectFactory.CreateRectangle(GetEntry(StringTable5.Lookup(-845035692)).AsItemList());
        }
        
        if (bleedBox != null)
        {
            return bleedBox;
        }
        
        return CropBox();
    }
    
    public IRectangleNode TrimBox()
    {
        if (trimBox == null && HasEntry(StringTable5.Lookup(-845035675)))
        {
            trimBox = PdfObjectFactory.CreateRectangle(GetEntry(StringTable5.Lookup(-845035675)).AsItemList());
        }
        
        if (trimBox != null)
        {
            return trimBox;
        }
        
        return CropBox();
    }
    
    public IRectangleNode ArtBox()
    {
        if (artBox == null && HasEntry(StringTable5.Lookup(-845035657)))
        {
            artBox = PdfObjectFactory.CreateRectangle(GetEntry(StringTable5.Lookup(-845035657)).AsItemList());
        }
        
        if (artBox != null)
        {
            return artBox;
        }
        
        return CropBox();
    }
    
    public INamedNodeCollection Info()
    {
        if (HasEntry(StringTable5.Lookup(-844159109)))
        {
            return GetEntry(StringTable5.Lookup(-844159109)).AsDictionary();
        }
        
        return null;
    }
    
    internal PdfObject GetContentsValue()
    {
        // Reads through the indexer without unwrapping, unlike ContentsEntry, so the raw stored
        // value comes back.
        return PageDictionary()[StringTable5.Lookup(-845083830)];
    }
    
    /// <summary>
    /// Same key as GetContentsValue, but unwrapped, and null when the key is absent.
    /// </summary>
    public PdfObject ContentsEntry()
    {
        if (HasEntry(StringTable5.Lookup(-845083830)))
        {
            return GetEntry(StringTable5.Lookup(-845083830));
        }
        
        return null;
    }
    
    /// <summary>
    /// Besides the local entry, the chain of following nodes is searched; Commit uses this to copy
    /// an inherited value onto the page.
    /// </summary>
    public INumericValue Group()
    {
        if (HasEntry(StringTable5.Lookup(-845035616)))
        {
            return GetEntry(StringTable5.Lookup(-845035616)).AsNumeric();
        }
        
        PdfObject inherited = FindInherited(StringTable5.Lookup(-845035616));
        
        if (inherited != null)
        {
            return inherited.AsNumeric();
        }
        
        return null;
    }
    
    public INamedNodeCollection PieceInfo()
    {
        if (HasEntry(StringTable5.Lookup(-844180493)))
        {
            return GetEntry(StringTable5.Lookup(-844180493)).AsDictionary();
        }
        
        return null;
    }
    
    public Appearance Action()
    {
        if (HasEntry(StringTable5.Lookup(-845035654)))
        {
            return GetEntry(StringTable5.Lookup(-845035654)).AsAppearance();
        }
        
        return null;
    }
    
    public IItemList3 Children()
    {
        if (HasEntry(StringTable5.Lookup(-844735383)))
        {
            return GetEntry(StringTable5.Lookup(-844735383)).AsItemList();
        }
        
        return null;
    }
    
    public INumericValue StructParents()
    {
        if (HasEntry(StringTable5.Lookup(-845035762)))
        {
            return GetEntry(StringTable5.Lookup(-845035762)).AsNumeric();
        }
        
        return null;
    }
    
    public IObjectCollection Annotations()
    {
        if (HasEntry(StringTable5.Lookup(-845035756)))
        {
            // A new wrapper around the stored dictionary is created on every call.
            return new PdfAnnotationWrapper(GetEntry(StringTable5.Lookup(-845035756)).AsDictionary());
        }
        
        return null;
    }
    
    public void Annotations(IObjectCollection annotations)
    {
        // When the stored entry is a flow node, that node is kept and pointed at the new
        // collection through SetNext; otherwise the entry itself is replaced.
        if (HasEntry(StringTable5.Lookup(-845035756)) && GetEntry(StringTable5.Lookup(-845035756)).IsFlowNode())
        {
            GetEntry(StringTable5.Lookup(-845035756)).AsFlowNode().SetNext((PdfObject)annotations);
            return;
        }
        
        PageDictionary().Set(StringTable5.Lookup(-845035756), (PdfObject)annotations);
    }
    
    public IItemList3 Template()
    {
        if (HasEntry(StringTable5.Lookup(-845035752)))
        {
            PdfObject value = GetEntry(StringTable5.Lookup(-845035752));
            
            // The key can exist while its value unwraps to null, so the value is checked before
            // conversion.
            if (value != null)
            {
                return value.AsItemList();
            }
        }
        
        return null;
    }
    
    public void Template(IItemList3 template)
    {
        // Writes through Add, unlike the Set calls used by most other setters.
        PageDictionary().Add(StringTable5.Lookup(-845035752), (PdfObject)template);
    }
    
    public INamedNodeCollection Thumbnail()
    {
        if (HasEntry(StringTable5.Lookup(-845015808)))
        {
            return GetEntry(StringTable5.Lookup(-845015808)).AsDictionary();
        }
        
        return null;
    }
    
    public Appearance Transition()
    {
        if (HasEntry(StringTable5.Lookup(-844168768)))
        {
            return GetEntry(StringTable5.Lookup(-844168768)).AsAppearance();
        }
        
        return null;
    }
    
    public INamedNodeCollection Rotation()
    {
        if (HasEntry(StringTable5.Lookup(-845035733)))
        {
            return GetEntry(StringTable5.Lookup(-845035733)).AsDictionary();
        }
        
        return null;
    }
    
    public INumericValue Tabs()
    {
        if (HasEntry(StringTable5.Lookup(-845035576)))
        {
            return GetEntry(StringTable5.Lookup(-845035576)).AsNumeric();
        }
        
        return null;
    }
    
    public ITextRange Stream()
    {
        if (HasEntry(StringTable5.Lookup(-845035548)))
        {
            return GetEntry(StringTable5.Lookup(-845035548)).ToTextRange();
        }
        
        return null;
    }
    
    public INumericValue Crop()
    {
        if (HasEntry(StringTable5.Lookup(-845035541)))
        {
            return GetEntry(StringTable5.Lookup(-845035541)).AsNumeric();
        }
        
        return null;
    }
    
    public INamedNodeCollection SeparationInfo()
    {
        if (HasEntry(StringTable5.Lookup(-845035534)))
        {
            return GetEntry(StringTable5.Lookup(-845035534)).AsDictionary();
        }
        
        return null;
    }
    
    /// <summary>
    /// Reads the same key that Group(INamedValue) writes and removes.
    /// </summary>
    public INamedValue Group2()
    {
        if (HasEntry(StringTable5.Lookup(-844159224)))
        {
            return GetEntry(StringTable5.Lookup(-844159224)).AsNamedValue();
        }
        
        return null;
    }
    
    public void Group(INamedValue group)
    {
        // Passing null removes the key instead of storing a null value.
        if (group == null)
        {
            PageDictionary().Remove(StringTable5.Lookup(-844159224));
            return;
        }
        
        PageDictionary().Set(StringTable5.Lookup(-844159224), (PdfObject)group);
    }
    
    public INamedValue Id()
    {
        if (HasEntry(StringTable5.Lookup(-844159203)))
        {
            return GetEntry(StringTable5.Lookup(-844159203)).AsNamedValue();
        }
        
        return null;
    }
    
    public INamedNodeCollection BoxColorInfo()
    {
        if (HasEntry(StringTable5.Lookup(-844159182)))
        {
            return GetEntry(StringTable5.Lookup(-844159182)).AsDictionary();
        }
        
        return null;
    }
    
    public INumericValue Labels()
    {
        if (HasEntry(StringTable5.Lookup(-844159038)))
        {
            return GetEntry(StringTable5.Lookup(-844159038)).AsNumeric();
        }
        
        return null;
    }
    
    public IItemList3 Beads()
    {
        if (HasEntry(StringTable5.Lookup(-844159021)))
        {
            return GetEntry(StringTable5.Lookup(-844159021)).AsItemList();
        }
        
        return null;
    }
    
    /// <summary>
    /// With no contents entry, the stream becomes the entry directly. With an array, index Count
    /// is passed, so the stream is appended and no existing stream is detached.
    /// </summary>
    public void AddContent(IFlowNode content)
    {
        if (ContentsEntry() == null)
        {
            PageDictionary().Add(StringTable5.Lookup(-845083830), (PdfObject)content);
            return;
        }
        
        if (ContentsEntry().IsItemList())
        {
            InsertContent(ContentsEntry().AsItemList().Count(), content);
            return;
        }
        
        InsertContent(1, content);
    }
    
    public void InsertContent(int index, IFlowNode content)
    {
        // A negative index throws; the method also expects a contents entry to exist, which
        // AddContent checks before calling it.
        if (index < 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844159014));
        }
        
        // With an array, index picks which existing stream is detached from the page dictionary's
        // style, not where the new one goes; the new stream is always appended. For example, with
        // three streams and index 1, the stream at 1 is detached and the new one becomes the
        // fourth item.
        if (ContentsEntry().IsItemList())
        {
            IItemList3 items = ContentsEntry().AsItemList();
            
            if (index < items.Count())
            {
                IFlowNode previous = items[index].AsFlowNode();
                PageDictionary().GetStyle().Detach(previous);
            }
            
            items.Append((PdfObject)content);
            return;
        }
        
        // With a single stream and index 0, the old stream is detached and replaced outright.
        if (index == 0)
        {
            IFlowNode previous = PageDictionary().Get(StringTable5.Lookup(-845083830)).AsFlowNode();
            PageDictionary().GetStyle().Detach(previous);
            PageDictionary().Set(StringTable5.Lookup(-845083830), (PdfObject)content);
            return;
        }
        
        // With a single stream and any other index, as AddContent's 1, the existing and new
        // streams are wrapped into a new two-item array that replaces the entry.
        IFlowNode existing = PageDictionary().Get(StringTable5.Lookup(-845083830)).AsFlowNode();
        IItemList3 array = PdfObjectFactory.CreateArray(PageDictionary());
        array.Append((PdfObject)existing);
        array.Append((PdfObject)content);
        PageDictionary().Set(StringTable5.Lookup(-845083830), (PdfObject)array);
    }
    
    public void SetMediaBoxSize(double width, double height)
    {
        IItemList3 array = PdfObjectFactory.CreateArray(PageDictionary());
        
        // The origin is fixed at 0,0, so width 200 and height 100 produce the array [0 0 200 100].
        array.AppendRange(new PdfObject[] { PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateNumber(0), PdfObjectFactory.CreateNumber(width), PdfObjectFactory.CreateNumber(height) });
        
        PdfObject existing = PageDictionary().Get(StringTable5.Lookup(-845035635));
        
        // A stored flow node is kept and redirected to the new array through SetNext; any other
        // value, or none, is overwritten.
        if (existing == null || !existing.IsFlowNode())
        {
            PageDictionary().Set(StringTable5.Lookup(-845035635), (PdfObject)array);
        }
        else
        {
            existing.AsFlowNode().SetNext((PdfObject)array);
        }
        
        // The cache is rebuilt from the same array so MediaBox returns the new size at once.
        mediaBox = PdfObjectFactory.CreateRectangle(array);
    }
    
    public void SetMediaBox(PdfSize size)
    {
        double width;
        
        double height;
        
        MathHelper.GetSize(size, out width, out height);
        SetMediaBoxSize(width, height);
    }
    
    public void Commit()
    {
        // Resources may add the key itself when it creates an empty dictionary; when the key is
        // still absent the value came from another node or an earlier cache, so a clone is stored
        // locally and the cache cleared, and the next read builds from the local entry.
        IDictionaryMap currentResources = Resources();
        
        if (!PageDictionary().Contains(StringTable5.Lookup(-845047438)))
        {
            PageDictionary().Add(StringTable5.Lookup(-845047438), currentResources.Clone());
            resources = null;
        }
        
        // Same pattern for the media box: the inherited or Letter default value is cloned into the
        // page and the cache reset.
        IRectangleNode currentMediaBox = MediaBox();
        
        if (!PageDictionary().Contains(StringTable5.Lookup(-845035635)))
        {
            PageDictionary().Add(StringTable5.Lookup(-845035635), currentMediaBox.Clone());
            mediaBox = null;
        }
        
        // Reference comparison skips writing a crop box when CropBox merely returned the media box
        // fallback; both calls then return the same cached media box instance and compare equal.
        if (!PageDictionary().Contains(StringTable5.Lookup(-845035618)) && CropBox() != null && (object)CropBox() != (object)MediaBox())
        {
            PageDictionary().Add(StringTable5.Lookup(-845035618), CropBox().Clone());
            cropBox = null;
        }
        
        // The numeric value may come from another node; it is cloned into the page only when the
        // page lacks the key.
        INumericValue group = Group();
        
        if (!PageDictionary().Contains(StringTable5.Lookup(-845035616)) && group != null)
        {
            PageDictionary().Add(StringTable5.Lookup(-845035616), group.Clone());
        }
    }
    
    internal PdfObject FindOwner(string key)
    {
        // Unlike FindInherited, this starts at the page node itself and ends only when Next
        // returns null, returning the first node whose dictionary holds the key.
        for (IQueryNode current = node; current != null; current = current.Next())
        {
            if ((current.GetDictionary() as INamedNodeCollection).Contains(key))
            {
                return (PdfObject)current;
            }
        }
        
        return null;
    }
    
    public void ClearCache()
    {
        // The contents cache is left untouched, so it keeps the value built before the reset.
        resources = null;
        cropBox = null;
        artBox = null;
        bleedBox = null;
        mediaBox = null;
        trimBox = null;
    }
}
