/*
 * Adapts a DraneZo.Document to the ITaggedContent interface by wrapping it in a TaggedPdfBuilder
 * and exposing the logical structure tree built on that builder. Static Build* methods take a
 * builder plus an existing element dictionary, or null, and construct one concrete structure
 * element class; the public Create* methods call them with the adapter's own builder and a null
 * dictionary to make new elements. ResolveElement chooses which class to build for an existing
 * dictionary from its entries, and CreateMarkedContent and BuildObjrElement make marked-content
 * and object references. The structure tree root and the text state are created lazily on first
 * access and then cached. PreSave and Save prepare the tree, assign marked-content ids while page
 * content updates are paused, and then stamp every page.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One builder is held for the adapter's lifetime, and every instance member routes through it, so
/// all elements made by one adapter belong to the same document.
/// </summary>
internal sealed class TaggedContentAdapter : DraneZo.Tagged.ITaggedContent
{
    /// <summary>
    /// Created once in the constructor and shared by every instance factory, the lazy properties
    /// and Save; the null initializer is overwritten before any member can run.
    /// </summary>
    private TaggedPdfBuilder builder = (TaggedPdfBuilder)null;
    /// <summary>
    /// Null until StructureTextState is first read, then created with paragraph defaults and reused
    /// on every later read.
    /// </summary>
    private DraneZo.LogicalStructure.StructureTextState structureTextState;
    /// <summary>
    /// Cached tree root, filled and initialized on the first read of StructTreeRootElement; PreSave
    /// and Save ask the builder directly instead of reading this field.
    /// </summary>
    private DraneZo.LogicalStructure.StructTreeRootElement structTreeRoot = (DraneZo.LogicalStructure.StructTreeRootElement)null;

    /// <summary>
    /// Only the builder is set up here; no structure element or tree entry is created until a
    /// property or factory is used.
    /// </summary>
    public TaggedContentAdapter(DraneZo.Document document)
    {
      this.builder = new TaggedPdfBuilder(document);
    }

    /// <summary>
    /// Gives Save, and callers inside the assembly, access to the shared builder and through it to
    /// the document, pages and catalog.
    /// </summary>
    internal TaggedPdfBuilder GetDocumentContext()
    {
      return this.builder;
    }

    /// <summary>
    /// Wraps an existing dictionary, or null, as a marked-content reference element bound to the
    /// given builder; the instance overload below forwards here with this adapter's builder.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildMcrElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.MCRElement(document, elementDict);
    }

    internal DraneZo.LogicalStructure.Element BuildMcrElement(IStreamObject elementDict)
    {
      return TaggedContentAdapter.BuildMcrElement(this.builder, elementDict);
    }

    /// <summary>
    /// Chooses the element class for an existing dictionary from its type entry: a structure
    /// element, a marked-content reference or an object reference. A type value matching none of
    /// these, or a structure name that is missing, empty or not convertible, yields null rather
    /// than an exception, so callers must check the result.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element ResolveElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      DraneZo.LogicalStructure.Element element = (DraneZo.LogicalStructure.Element) null;
      // The dictionary view is read once and used for every key lookup below.
      INamedValueMap entries = elementDict.AsDictionary();
      // The type entry is optional: when its key is absent the value stays null and is filled in
      // on the next lines; when present, the value is passed through GetYuv before its key is
      // compared.
      INamedValue type = entries.ContainsKey(StringDecoder2.GetString(1580725613)) ? entries[StringDecoder2.GetString(1580725613)].GetYuv() : (INamedValue) null;
      // A missing type is given the same value the first branch tests for, so a dictionary without
      // a type entry is resolved as a structure element.
      if (type == null)
        type = new PathReference(StringDecoder2.GetString(1581031767));
      if (type.GetKey() == StringDecoder2.GetString(1581031767))
      {
        // Without the structure-name entry the structure branch builds nothing and the method
        // returns null.
        if (entries.ContainsKey(StringDecoder2.GetString(1580566002)))
        {
          // The raw structure name is kept in str2 before role mapping so the name written in the
          // dictionary can be restored on the element afterwards.
          string str1 = ExpressionHelper.ToStringOrDefault(entries[StringDecoder2.GetString(1580566002)], (string) null);
          string str2 = str1;
          // When the tree root has a role map containing this name, the name is replaced by the
          // mapped value; a name with no mapping passes through unchanged, and only one lookup is
          // made, not a chain of mappings.
          INamedValueMap roleMap = document.GetStructTreeRoot().GetRoleMap();
          if (roleMap != null && roleMap.ContainsKey(str1))
            str1 = ExpressionHelper.ToStringOrDefault(roleMap[str1], (string) null);
          // A null or empty name, as when the entry or the mapped value does not convert to a
          // string, leaves element null.
          if (!string.IsNullOrEmpty(str1))
          {
            try
            {
              // The explicit conversion to StructureTypeStandard picks the standard type whose
              // CreateElement builds the concrete class; a name it cannot convert throws
              // InvalidCastException, which is caught below so the method returns null instead.
              element = ((DraneZo.LogicalStructure.StructureTypeStandard) str1).CreateElement(document, elementDict);
              // Example: a dictionary naming a custom type that the role map sends to a standard
              // name is built as that standard class, then SetTag restores the custom name on it;
              // with no mapping, str2 equals str1 and the tag is left as built. Elements that are
              // not StructureElement skip this step.
              if (element is DraneZo.LogicalStructure.StructureElement && str2 != str1)
                (element as DraneZo.LogicalStructure.StructureElement).SetTag(str2);
            }
            catch (InvalidCastException)
            {
            }
          }
        }
      }
      else if (type.GetKey() == StringDecoder2.GetString(1581031773))
        element = (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.MCRElement(document, elementDict);
      else if (type.GetKey() == StringDecoder2.GetString(1580926093))
        element = (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.OBJRElement(document, elementDict);
      // element is still null here when the type matched no branch or the structure branch built
      // nothing.
      return element;
    }

    /// <summary>
    /// Instance form using this adapter's builder, with the same null results as the static form.
    /// </summary>
    internal DraneZo.LogicalStructure.Element ResolveElement(IStreamObject elementDict)
    {
      return TaggedContentAdapter.ResolveElement(this.builder, elementDict);
    }

    /// <summary>
    /// The first read creates the text state and applies paragraph defaults once; later reads
    /// return the same object, so settings changed on it by callers carry over between reads.
    /// </summary>
    public DraneZo.LogicalStructure.StructureTextState StructureTextState
    {
      get
      {
        if (this.structureTextState == null)
        {
          this.structureTextState = new DraneZo.LogicalStructure.StructureTextState();
          this.structureTextState.ApplyParagraphDefaults();
        }
        return this.structureTextState;
      }
    }

    /// <summary>
    /// The first read fetches the root from the builder and calls Initialize once for this adapter;
    /// later reads return the cached root without initializing it again.
    /// </summary>
    public DraneZo.LogicalStructure.StructTreeRootElement StructTreeRootElement
    {
      get
      {
        if (this.structTreeRoot == null)
        {
          this.structTreeRoot = this.builder.GetStructTreeRoot();
          this.structTreeRoot.Initialize();
        }
        return this.structTreeRoot;
      }
    }

    /// <summary>
    /// Guarantees a top-level element: when the tree root has no children, a new DocumentElement
    /// with no backing dictionary is appended first, so even a plain read can change the tree on
    /// its first call.
    /// </summary>
    public DraneZo.LogicalStructure.StructureElement RootElement
    {
      get
      {
        // Each reference to StructTreeRootElement goes through the lazy getter, so reading
        // RootElement first also initializes the root.
        if (this.StructTreeRootElement.ChildElements.Count == 0)
        {
          DraneZo.LogicalStructure.DocumentElement child = new DraneZo.LogicalStructure.DocumentElement(this.builder, (IStreamObject) null);
          this.StructTreeRootElement.AppendChild(child, true);
        }
        // Returns whatever the root's first child is, which may have been added elsewhere; if that
        // child is not a StructureElement, the as cast yields null.
        return this.StructTreeRootElement.ChildElements[0] as DraneZo.LogicalStructure.StructureElement;
      }
    }

    /// <summary>
    /// Builds a marked-content reference whose stream object is a numeric value taken from the
    /// builder's next structure id rather than a dictionary, and attaches a wrapper chosen by the
    /// requested type.
    /// </summary>
    internal static DraneZo.LogicalStructure.MCRElement CreateMarkedContent(TaggedPdfBuilder document, Type type)
    {
      DraneZo.LogicalStructure.MCRElement instance = new DraneZo.LogicalStructure.MCRElement(document, (IStreamObject) new NumericValue4((double) document.GetNextStructId()));
      StructureElementWrapper wrapper = (StructureElementWrapper) null;
      // Types are compared by exact equality, so a subclass of one of these three wrapper types
      // falls through to the NotSupportedException branch.
      if (type == typeof (TextFragmentHolder))
        wrapper = (StructureElementWrapper) new TextFragmentHolder((DraneZo.LogicalStructure.Element) instance);
      else if (type == typeof (ImageStructureElement))
        wrapper = (StructureElementWrapper) new ImageStructureElement((DraneZo.LogicalStructure.Element) instance);
      else if (type == typeof (TocHeadingElement))
        wrapper = (StructureElementWrapper) new TocHeadingElement((DraneZo.LogicalStructure.Element) instance);
      else
        throw new NotSupportedException(StringDecoder2.GetString(1580900661));
      // Reached only after a wrapper was chosen, because the unsupported branch throws before this
      // point and no element is returned.
      instance.AttachWrapper(wrapper);
      return instance;
    }

    /// <summary>
    /// Creates a marked-content reference for a page: a new dictionary holds the page's
    /// marked-content id and the page's raw object, is registered as an indirect object under the
    /// catalog's next object number with generation 0, and becomes the element's dictionary.
    /// </summary>
    internal static DraneZo.LogicalStructure.MCRElement CreateMarkedContent(
      TaggedPdfBuilder document,
      int pageMCID,
      DraneZo.Page page)
    {
      INamedValueMap entries = (INamedValueMap) new DictionaryNode(document.GetCatalog());
      entries.AddChild(StringDecoder2.GetString(1581149149), (IStreamObject) new NumericValue4((double) pageMCID));
      entries.AddChild(StringDecoder2.GetString(1581033136), (IStreamObject) page.RawObject);
      // The object number comes from the catalog's registrar at call time, so every call registers
      // a separate object even for the same page and id.
      IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent(document.GetCatalog(), document.GetCatalog().GetRegistrar().GetNextObjectNumber(), 0, (IStreamObject) entries);
      DraneZo.LogicalStructure.MCRElement instance = new DraneZo.LogicalStructure.MCRElement(document, dictionary);
      // The page is set on the element as well as being stored in its dictionary.
      instance.SetPage(page);
      return instance;
    }

    /// <summary>
    /// Same as the page overload but for content inside an XForm: the dictionary carries the id,
    /// the form's raw stream and the reference of the page that owns the form.
    /// </summary>
    internal static DraneZo.LogicalStructure.MCRElement CreateMarkedContent(
      TaggedPdfBuilder document,
      int pageMCID,
      DraneZo.XForm xForm)
    {
      // Returns null, before any dictionary or object number is made, when the form has no owner,
      // the owner has no page, or that page has no reference, because the dictionary needs the
      // page reference.
      if (xForm.GetOwner() == null || xForm.GetOwner().OwnerPage == null || xForm.GetOwner().OwnerPage.GetReference() == null)
        return (DraneZo.LogicalStructure.MCRElement) null;
      IChannelState pageReference = xForm.GetOwner().OwnerPage.GetReference();
      INamedValueMap entries = (INamedValueMap) new DictionaryNode(document.GetCatalog());
      entries.AddChild(StringDecoder2.GetString(1581149149), (IStreamObject) new NumericValue4((double) pageMCID));
      entries.AddChild(StringDecoder2.GetString(1581031755), (IStreamObject) xForm.RawStream);
      entries.AddChild(StringDecoder2.GetString(1581033136), (IStreamObject) pageReference);
      IChannelState dictionary = PdfObjectFactory.CreateDictionaryWithParent(document.GetCatalog(), document.GetCatalog().GetRegistrar().GetNextObjectNumber(), 0, (IStreamObject) entries);
      // Unlike the page overload, no page is set on the element here; only its dictionary names
      // the page.
      return new DraneZo.LogicalStructure.MCRElement(document, dictionary);
    }

    /// <summary>
    /// Wraps an already created dictionary on the owning object as an object reference element;
    /// nothing is registered here.
    /// </summary>
    internal static DraneZo.LogicalStructure.OBJRElement BuildObjrElement(TaggedPdfBuilder document, IChannelState elementOnOwnerObject)
    {
      return new DraneZo.LogicalStructure.OBJRElement(document, elementOnOwnerObject);
    }

    /// <summary>
    /// Writes the language string into the document root object's entries as encoded text bound to
    /// the builder's catalog; the structure tree is not touched.
    /// </summary>
    public void SetLanguage(string lang)
    {
      this.builder.GetDocument().rawDocument.GetRootObject().GetEntries().AddChild(StringDecoder2.GetString(1581149288), (IStreamObject) new EncodedText2(this.builder.GetCatalog(), lang));
    }

    /// <summary>
    /// Delegates to the document's own title setter rather than storing anything in the structure
    /// tree.
    /// </summary>
    public void SetTitle(string title)
    {
      this.builder.GetDocument().SetTitle(title);
    }

    /// <summary>
    /// Each Build* method from here on constructs one concrete element class from a builder and an
    /// existing dictionary or null; its public Create* partner passes this adapter's builder and
    /// null, and casts the Element result back to the concrete class.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildDocumentElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.DocumentElement(document, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildPartElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.PartElement(document, elementDict);
    }

    /// <summary>
    /// Returns a part element with no backing dictionary; the cast cannot fail because
    /// BuildPartElement always constructs a PartElement.
    /// </summary>
    public DraneZo.LogicalStructure.PartElement CreatePartElement()
    {
      return (DraneZo.LogicalStructure.PartElement) TaggedContentAdapter.BuildPartElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildArtElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.ArtElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.ArtElement CreateArtElement()
    {
      return (DraneZo.LogicalStructure.ArtElement) TaggedContentAdapter.BuildArtElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildSectElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.SectElement(document, elementDict);
    }

    /// <summary>
    /// Like the other creators, the new section is only constructed here; this method does not
    /// append it to RootElement or any parent.
    /// </summary>
    public DraneZo.LogicalStructure.SectElement CreateSectElement()
    {
      return (DraneZo.LogicalStructure.SectElement) TaggedContentAdapter.BuildSectElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildDivElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.DivElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.DivElement CreateDivElement()
    {
      return (DraneZo.LogicalStructure.DivElement) TaggedContentAdapter.BuildDivElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildBlockQuoteElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.BlockQuoteElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.BlockQuoteElement CreateBlockQuoteElement()
    {
      return (DraneZo.LogicalStructure.BlockQuoteElement) TaggedContentAdapter.BuildBlockQuoteElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildCaptionElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.CaptionElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.CaptionElement CreateCaptionElement()
    {
      return (DraneZo.LogicalStructure.CaptionElement) TaggedContentAdapter.BuildCaptionElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// The table-of-contents builder and the item builder below follow the same pattern, one class
    /// each.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildTocElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TOCElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TOCElement CreateTOCElement()
    {
      return (DraneZo.LogicalStructure.TOCElement) TaggedContentAdapter.BuildTocElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildTociElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TOCIElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TOCIElement CreateTOCIElement()
    {
      return (DraneZo.LogicalStructure.TOCIElement) TaggedContentAdapter.BuildTociElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildIndexElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.IndexElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.IndexElement CreateIndexElement()
    {
      return (DraneZo.LogicalStructure.IndexElement) TaggedContentAdapter.BuildIndexElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Builds a NonStructElement from the given dictionary, like the other builders.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildNonStructElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.NonStructElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.NonStructElement CreateNonStructElement()
    {
      return (DraneZo.LogicalStructure.NonStructElement) TaggedContentAdapter.BuildNonStructElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildPrivateElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.PrivateElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.PrivateElement CreatePrivateElement()
    {
      return (DraneZo.LogicalStructure.PrivateElement) TaggedContentAdapter.BuildPrivateElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Paragraph elements are built the same way; StructureTextState's paragraph defaults are
    /// separate and are not applied here.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildParagraphElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.ParagraphElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.ParagraphElement CreateParagraphElement()
    {
      return (DraneZo.LogicalStructure.ParagraphElement) TaggedContentAdapter.BuildParagraphElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Builds a HeaderElement through the constructor without a level; the level overloads below
    /// use a separate constructor.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildHeaderElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.HeaderElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.HeaderElement CreateHeaderElement()
    {
      return (DraneZo.LogicalStructure.HeaderElement) TaggedContentAdapter.BuildHeaderElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Passes the level straight to the HeaderElement constructor; no range check is made in this
    /// class.
    /// </summary>
    internal static DraneZo.LogicalStructure.HeaderElement BuildHeaderElementWithLevel(
      TaggedPdfBuilder document,
      int level,
      IStreamObject elementDict)
    {
      return new DraneZo.LogicalStructure.HeaderElement(document, level, elementDict);
    }

    /// <summary>
    /// Public heading factory with an explicit level and no dictionary; for example, 2 gives the
    /// same result as BuildHeader2Element with a null dictionary.
    /// </summary>
    public DraneZo.LogicalStructure.HeaderElement CreateHeaderElement(
      int level)
    {
      return TaggedContentAdapter.BuildHeaderElementWithLevel(this.builder, level, (IStreamObject) null);
    }

    /// <summary>
    /// The six numbered builders fix the level argument at 1 through 6 and forward to
    /// BuildHeaderElementWithLevel, so BuildHeader3Element(doc, dict) becomes HeaderElement(doc, 3,
    /// dict).
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildHeader1Element(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) TaggedContentAdapter.BuildHeaderElementWithLevel(document, 1, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildHeader2Element(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) TaggedContentAdapter.BuildHeaderElementWithLevel(document, 2, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildHeader3Element(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) TaggedContentAdapter.BuildHeaderElementWithLevel(document, 3, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildHeader4Element(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) TaggedContentAdapter.BuildHeaderElementWithLevel(document, 4, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildHeader5Element(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) TaggedContentAdapter.BuildHeaderElementWithLevel(document, 5, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildHeader6Element(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) TaggedContentAdapter.BuildHeaderElementWithLevel(document, 6, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildListElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.ListElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.ListElement CreateListElement()
    {
      return (DraneZo.LogicalStructure.ListElement) TaggedContentAdapter.BuildListElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// The list item, label and body creators return their concrete types directly because the
    /// builders below are already typed, so no cast is needed.
    /// </summary>
    public DraneZo.LogicalStructure.ListLIElement CreateListLIElement()
    {
      return TaggedContentAdapter.BuildListLIElement(this.builder, (IStreamObject) null);
    }

    public DraneZo.LogicalStructure.ListLblElement CreateListLblElement()
    {
      return TaggedContentAdapter.BuildListLblElement(this.builder, (IStreamObject) null);
    }

    public DraneZo.LogicalStructure.ListLBodyElement CreateListLBodyElement()
    {
      return TaggedContentAdapter.BuildListLBodyElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Typed builder for list items, used by CreateListLIElement with a null dictionary.
    /// </summary>
    internal static DraneZo.LogicalStructure.ListLIElement BuildListLIElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return new DraneZo.LogicalStructure.ListLIElement(document, elementDict);
    }

    internal static DraneZo.LogicalStructure.ListLblElement BuildListLblElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return new DraneZo.LogicalStructure.ListLblElement(document, elementDict);
    }

    internal static DraneZo.LogicalStructure.ListLBodyElement BuildListLBodyElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return new DraneZo.LogicalStructure.ListLBodyElement(document, elementDict);
    }

    /// <summary>
    /// The table builders below each build one table part, from the table itself down to header and
    /// data cells.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildTableElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableElement CreateTableElement()
    {
      return (DraneZo.LogicalStructure.TableElement) TaggedContentAdapter.BuildTableElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildTableTHeadElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableTHeadElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableTHeadElement CreateTableTHeadElement()
    {
      return (DraneZo.LogicalStructure.TableTHeadElement) TaggedContentAdapter.BuildTableTHeadElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildTableTBodyElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableTBodyElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableTBodyElement CreateTableTBodyElement()
    {
      return (DraneZo.LogicalStructure.TableTBodyElement) TaggedContentAdapter.BuildTableTBodyElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildTableTFootElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableTFootElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableTFootElement CreateTableTFootElement()
    {
      return (DraneZo.LogicalStructure.TableTFootElement) TaggedContentAdapter.BuildTableTFootElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildTableTRElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableTRElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableTRElement CreateTableTRElement()
    {
      return (DraneZo.LogicalStructure.TableTRElement) TaggedContentAdapter.BuildTableTRElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Header cells and data cells are separate classes, each with its own builder and creator.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildTableTHElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableTHElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableTHElement CreateTableTHElement()
    {
      return (DraneZo.LogicalStructure.TableTHElement) TaggedContentAdapter.BuildTableTHElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildTableTDElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.TableTDElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.TableTDElement CreateTableTDElement()
    {
      return (DraneZo.LogicalStructure.TableTDElement) TaggedContentAdapter.BuildTableTDElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Inline elements such as span, quote, note and reference follow, using the same builder and
    /// creator pairs.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildSpanElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.SpanElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.SpanElement CreateSpanElement()
    {
      return (DraneZo.LogicalStructure.SpanElement) TaggedContentAdapter.BuildSpanElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildQuoteElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.QuoteElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.QuoteElement CreateQuoteElement()
    {
      return (DraneZo.LogicalStructure.QuoteElement) TaggedContentAdapter.BuildQuoteElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildNoteElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.NoteElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.NoteElement CreateNoteElement()
    {
      return (DraneZo.LogicalStructure.NoteElement) TaggedContentAdapter.BuildNoteElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildReferenceElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.ReferenceElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.ReferenceElement CreateReferenceElement()
    {
      return (DraneZo.LogicalStructure.ReferenceElement) TaggedContentAdapter.BuildReferenceElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildBibEntryElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.BibEntryElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.BibEntryElement CreateBibEntryElement()
    {
      return (DraneZo.LogicalStructure.BibEntryElement) TaggedContentAdapter.BuildBibEntryElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildCodeElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.CodeElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.CodeElement CreateCodeElement()
    {
      return (DraneZo.LogicalStructure.CodeElement) TaggedContentAdapter.BuildCodeElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Builds a LinkElement from the given dictionary in the same way as the other builders.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildLinkElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.LinkElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.LinkElement CreateLinkElement()
    {
      return (DraneZo.LogicalStructure.LinkElement) TaggedContentAdapter.BuildLinkElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildAnnotElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.AnnotElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.AnnotElement CreateAnnotElement()
    {
      return (DraneZo.LogicalStructure.AnnotElement) TaggedContentAdapter.BuildAnnotElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Only the ruby container has a public creator in this class; its base, text and punctuation
    /// parts are built through the static forms below.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildRubyElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.RubyElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.RubyElement CreateRubyElement()
    {
      return (DraneZo.LogicalStructure.RubyElement) TaggedContentAdapter.BuildRubyElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildRubyRBElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.RubyRBElement(document, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildRubyRTElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.RubyRTElement(document, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildRubyRPElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.RubyRPElement(document, elementDict);
    }

    /// <summary>
    /// As with ruby, only the warichu container has a public creator here; its two parts are built
    /// through the static forms below.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildWarichuElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.WarichuElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.WarichuElement CreateWarichuElement()
    {
      return (DraneZo.LogicalStructure.WarichuElement) TaggedContentAdapter.BuildWarichuElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildWarichuWTElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.WarichuWTElement(document, elementDict);
    }

    internal static DraneZo.LogicalStructure.Element BuildWarichuWPElement(
      TaggedPdfBuilder document,
      IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.WarichuWPElement(document, elementDict);
    }

    /// <summary>
    /// Figure, formula and form elements end the list of builder and creator pairs.
    /// </summary>
    internal static DraneZo.LogicalStructure.Element BuildFigureElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.FigureElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.FigureElement CreateFigureElement()
    {
      return (DraneZo.LogicalStructure.FigureElement) TaggedContentAdapter.BuildFigureElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildFormulaElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.FormulaElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.FormulaElement CreateFormulaElement()
    {
      return (DraneZo.LogicalStructure.FormulaElement) TaggedContentAdapter.BuildFormulaElement(this.builder, (IStreamObject) null);
    }

    internal static DraneZo.LogicalStructure.Element BuildFormElement(TaggedPdfBuilder document, IStreamObject elementDict)
    {
      return (DraneZo.LogicalStructure.Element) new DraneZo.LogicalStructure.FormElement(document, elementDict);
    }

    public DraneZo.LogicalStructure.FormElement CreateFormElement()
    {
      return (DraneZo.LogicalStructure.FormElement) TaggedContentAdapter.BuildFormElement(this.builder, (IStreamObject) null);
    }

    /// <summary>
    /// Asks the builder's tree root to prepare for saving; it goes straight to the builder rather
    /// than through StructTreeRootElement, so it does not run the lazy Initialize.
    /// </summary>
    public void PreSave()
    {
      this.builder.GetStructTreeRoot().PrepareForSave();
    }

    /// <summary>
    /// Assigns marked-content ids and completes the structure tree while every page's contents is
    /// held in a suppressed state, then resumes every page, makes sure the document has at least
    /// one page, and adds the same entry to every page dictionary.
    /// </summary>
    public void Save()
    {
      try
      {
        // Every page's contents is put in the suppressed state before AssignMcids and CompleteSave
        // run; the enumerator is disposed in its own finally even if suppressing one page throws.
        IEnumerator<DraneZo.Page> enumerator = this.GetDocumentContext().GetDocument().Pages.GetPageSequence().GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
            enumerator.Current.Contents.SuppressUpdate();
        }
        finally
        {
          enumerator?.Dispose();
        }
        // Ids are assigned before the tree root completes its save, so CompleteSave runs with the
        // ids already in place.
        this.GetDocumentContext().AssignMcids();
        this.GetDocumentContext().GetStructTreeRoot().CompleteSave();
      }
      finally
      {
        // The outer finally resumes updates on every page even when assignment or completion
        // throws, so pages are not left suppressed; the exception still propagates after resuming,
        // and the page stamping below is then skipped.
        IEnumerator<DraneZo.Page> enumerator = this.GetDocumentContext().GetDocument().Pages.GetPageSequence().GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
            enumerator.Current.Contents.ResumeUpdate();
        }
        finally
        {
          enumerator?.Dispose();
        }
      }
      // An empty document gets one page added before stamping, so the loop below always processes
      // at least one page.
      if (this.GetDocumentContext().GetDocument().Pages.Count == 0)
        this.GetDocumentContext().GetDocument().Pages.Add();
      // Page indexes start at 1 and run through Count inclusive; with 3 pages the loop visits 1, 2
      // and 3. Each page dictionary gets an entry whose value is a PathReference built from
      // StringDecoder2.GetString(1580566002), the same key ResolveElement reads the structure name
      // under.
      for (int index1 = 1; index1 <= this.GetDocumentContext().GetDocument().Pages.Count; ++index1)
        this.GetDocumentContext().GetDocument().Pages.GetPageByIndex(index1).RawObject.AsDictionary().AddChild(StringDecoder2.GetString(1581182068), (IStreamObject) new PathReference(StringDecoder2.GetString(1580566002)));
    }
  }
