/*
 * Holds one reference to each document component and, for most of them, mirrors the value into a
 * sorted dictionary keyed by a string from that component type's own static method, so callers can
 * walk all registered parts by key. Each setter writes the field first and then the dictionary
 * entry; SetBookmarkTree and SetLabel only write the field. Instances come from Create, which
 * starts empty, or from Clone, which shares the source's component references and dictionary but
 * wraps the image style and link table. Page elements are kept in a separate list in insertion
 * order.
 */
using System.Collections.Generic;
internal sealed class ComponentRegistry
{
    private DocumentSettings  documentSettings;
    private PageLayout  pageLayout;
    private FontCatalog  fontCatalog;
    private BookmarkTree  bookmarkTree;
    private ExportOptions3  exportOptions;
    private MetadataBlock  metadataBlock;
    private TextStyle2  textStyle;
    private ImageStyle  imageStyle;
    private LinkTable  linkTable;
    private SecurityPolicy  securityPolicy;
    private AnnotationSet  annotationSet;
    private FormFields  formFields;
    private SignatureField  signatureField;
    private OutlineTree  outlineTree;
    private ColorPalette  colorPalette;
    private PrintSettings  printSettings;
    private ViewerPreferences  viewerPreferences;
    private PageLabels  pageLabels;
    private AssemblyInfo  fileAttachments;
    private JavaScriptStore  javaScriptStore;
    private EmbeddedFonts embeddedFonts;

    private ResourceStore  resourceStore;

    private TemplateSet templateSet;

    private StructureTree structureTree;

    private string label;

    /// <summary>
    /// Sorted with the default string comparer, so enumeration follows key order rather than the
    /// order the setters were called; it is internal and can be replaced wholesale, as Clone does.
    /// </summary>
    internal SortedDictionary<string, ContentObject> contentObjects;

    /// <summary>
    /// Kept in insertion order; duplicates are kept, since AddPageElement appends without checking.
    /// </summary>
    private List<DependencyEntry> pageElements;

    /// <summary>
    /// Private, so Create and Clone are the only ways to obtain an instance; both collections start
    /// empty and every component field starts null.
    /// </summary>
    private ComponentRegistry()
    {
        contentObjects = new SortedDictionary<string, ContentObject>();
        pageElements = new List<DependencyEntry>();
    }

    public DocumentSettings GetDocumentSettings()
    {

        return documentSettings;
    }

    public void SetDocumentSettings(DocumentSettings value)
    {
        documentSettings = value;
        // The indexer replaces any existing entry under the same key instead of throwing as Add
        // would, so setting a component twice leaves one entry holding the latest value; a null
        // value is stored as a null entry rather than removing the key.
        contentObjects[DocumentSettings.dxek()] = value;
    }

    public PageLayout GetPageLayout()
    {

        return pageLayout;
    }

    public void SetPageLayout(PageLayout value)
    {
        pageLayout = value;
        contentObjects[PageLayout.dbvu()] = value;
    }

    public FontCatalog GetFontCatalog()
    {

        return fontCatalog;
    }

    public void SetFontCatalog(FontCatalog value)
    {
        fontCatalog = value;
        contentObjects[FontCatalog.embi()] = value;
    }

    internal static ComponentRegistry Create()
    {
        return new ComponentRegistry();
    }

    internal BookmarkTree GetBookmarkTree()
    {

        return bookmarkTree;
    }

    /// <summary>
    /// Unlike the other setters, the bookmark tree gets no dictionary entry, so code that
    /// enumerates contentObjects does not see it.
    /// </summary>
    internal void SetBookmarkTree(BookmarkTree value)
    {
        bookmarkTree = value;
    }

    public ExportOptions3 GetExportOptions()
    {

        return exportOptions;
    }

    /// <summary>
    /// The first three setters are public; this and every later setter is internal, so only code in
    /// the same assembly can change these components.
    /// </summary>
    internal void SetExportOptions(ExportOptions3 value)
    {
        exportOptions = value;
        contentObjects[ExportOptions3.fqaj()] = value;
    }

    public MetadataBlock GetMetadataBlock()
    {

        return metadataBlock;
    }

    internal void SetMetadataBlock(MetadataBlock value)
    {
        metadataBlock = value;
        contentObjects[MetadataBlock.fhdr()] = value;
    }

    public TextStyle2 GetTextStyle()
    {

        return textStyle;
    }

    internal void SetTextStyle(TextStyle2 value)
    {
        textStyle = value;
        contentObjects[TextStyle2.fsxi()] = value;
    }

    public LinkTable GetLinkTable()
    {

        return linkTable;
    }

    internal void SetLinkTable(LinkTable value)
    {
        linkTable = value;
        contentObjects[LinkTable.bode()] = value;
    }

    public ImageStyle GetImageStyle()
    {

        return imageStyle;
    }

    internal void SetImageStyle(ImageStyle value)
    {
        imageStyle = value;
        contentObjects[ImageStyle.fsym()] = value;
    }

    public SecurityPolicy GetSecurityPolicy()
    {

        return securityPolicy;
    }

    internal void SetSecurityPolicy(SecurityPolicy value)
    {
        securityPolicy = value;
        contentObjects[SecurityPolicy.auwo()] = value;
    }

    public AnnotationSet GetAnnotationSet()
    {

        return annotationSet;
    }

    internal void SetAnnotationSet(AnnotationSet value)
    {
        annotationSet = value;
        contentObjects[AnnotationSet.goil()] = value;
    }

    public FormFields GetFormFields()
    {

        return formFields;
    }

    internal void SetFormFields(FormFields value)
    {
        formFields = value;
        contentObjects[FormFields.bunr()] = value;
    }

    public SignatureField GetSignatureField()
    {

        return signatureField;
    }

    internal void SetSignatureField(SignatureField value)
    {
        signatureField = value;
        contentObjects[SignatureField.erbm()] = value;
    }

    internal OutlineTree GetOutlineTree()
    {

        return outlineTree;
    }

    internal void SetOutlineTree(OutlineTree value)
    {
        outlineTree = value;
        contentObjects[OutlineTree.cfck()] = value;
    }

    public ColorPalette GetColorPalette()
    {

        return colorPalette;
    }

    internal void SetColorPalette(ColorPalette value)
    {
        colorPalette = value;
        contentObjects[ColorPalette.fmgp()] = value;
    }

    public PrintSettings GetPrintSettings()
    {

        return printSettings;
    }

    internal void SetPrintSettings(PrintSettings value)
    {
        printSettings = value;
        contentObjects[PrintSettings.bdkt()] = value;
    }

    public ViewerPreferences GetViewerPreferences()
    {

        return viewerPreferences;
    }

    internal void SetViewerPreferences(ViewerPreferences value)
    {
        viewerPreferences = value;
        contentObjects[ViewerPreferences.fogz()] = value;
    }

    public PageLabels GetPageLabels()
    {

        return pageLabels;
    }

    internal void SetPageLabels(PageLabels value)
    {
        pageLabels = value;
        contentObjects[PageLabels.bunm()] = value;
    }

    public AssemblyInfo GetFileAttachments()
    {

        return fileAttachments;
    }

    internal void SetFileAttachments(AssemblyInfo value)
    {
        fileAttachments = value;
        contentObjects[AssemblyInfo.fccn()] = value;
    }

    public JavaScriptStore GetJavaScriptStore()
    {

        return javaScriptStore;
    }

    internal void SetJavaScriptStore(JavaScriptStore value)
    {
        javaScriptStore = value;
        contentObjects[JavaScriptStore.arzh()] = value;
    }

    public EmbeddedFonts GetEmbeddedFonts()
    {

        return embeddedFonts;
    }

    internal void SetEmbeddedFonts(EmbeddedFonts value)
    {
        embeddedFonts = value;
        contentObjects[EmbeddedFonts.gqrc()] = value;
    }

    public ResourceStore GetResourceStore()
    {

        return resourceStore;
    }

    internal void SetResourceStore(ResourceStore value)
    {
        resourceStore = value;
        contentObjects[ResourceStore.cfuc()] = value;
    }

    public TemplateSet GetTemplateSet()
    {

        return templateSet;
    }

    internal void SetTemplateSet(TemplateSet value)
    {
        templateSet = value;
        contentObjects[TemplateSet.afry()] = value;
    }

    public StructureTree GetStructureTree()
    {

        return structureTree;
    }

    internal void SetStructureTree(StructureTree value)
    {
        structureTree = value;
        contentObjects[StructureTree.awoj()] = value;
    }

    /// <summary>
    /// Returns a copy, so callers can't add to or reorder the registry's list through the result,
    /// and elements added later do not show up in an array already returned.
    /// </summary>
    internal DependencyEntry[] GetPageElements()
    {

        return pageElements.ToArray();
    }

    internal void AddPageElement(DependencyEntry value)
    {
            pageElements.Add(value);
    }

    internal string GetLabel()
    {

        return label;
    }

    /// <summary>
    /// The label is not stored in contentObjects and Clone does not copy it, so a cloned registry
    /// starts with a null label.
    /// </summary>
    internal void SetLabel(string value)
    {
        label = value;
    }

    /// <summary>
    /// Produces a registry that shares the source's component objects rather than copying them,
    /// except the image style and link table, which are wrapped in StyleWrapper and LinkWrapper.
    /// The bookmark tree, label and page elements are not carried over, so the clone starts with a
    /// null bookmark tree and label and an empty page element list.
    /// </summary>
    internal static ComponentRegistry Clone(ComponentRegistry source)
    {
        ComponentRegistry registry = new ComponentRegistry();
        registry.exportOptions = source.exportOptions;
        registry.metadataBlock = source.metadataBlock;
        registry.textStyle = source.textStyle;
        // These two go through the setters, which also add the wrappers to the new registry's
        // fresh dictionary.
        registry.SetImageStyle(new StyleWrapper(source.GetImageStyle()));
        registry.SetLinkTable(new LinkWrapper(source.GetLinkTable()));
        registry.securityPolicy = source.securityPolicy;
        registry.annotationSet = source.annotationSet;
        registry.formFields = source.formFields;
        registry.signatureField = source.signatureField;
        registry.outlineTree = source.outlineTree;
        registry.colorPalette = source.colorPalette;
        registry.printSettings = source.printSettings;
        registry.viewerPreferences = source.viewerPreferences;
        registry.pageLabels = source.pageLabels;
        registry.fileAttachments = source.fileAttachments;
        registry.fontCatalog = source.fontCatalog;
        registry.pageLayout = source.pageLayout;
        registry.documentSettings = source.documentSettings;
        registry.javaScriptStore = source.javaScriptStore;
        registry.embeddedFonts = source.embeddedFonts;
        registry.resourceStore = source.resourceStore;
        registry.templateSet = source.templateSet;
        registry.structureTree = source.structureTree;
        // Replacing the dictionary here discards the wrapper entries added above, and the clone
        // now shares the source's dictionary instance: a later setter call on either registry
        // changes the entries both see, while the clone's image style and link table fields still
        // hold the wrappers.
        registry.contentObjects = source.contentObjects;
        return registry;
    }
}
