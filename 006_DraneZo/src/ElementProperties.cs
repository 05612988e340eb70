/*
 * Holds a set of element properties and exposes them through IBlockProvider. GetGlyphs builds a
 * new list of eleven named child nodes on every call. Only the container, the two alignment modes
 * and the background have accessors here. GetTables always returns a new empty array.
 */
using System.Collections.Generic;

internal sealed partial class ElementProperties : IBlockProvider
{
    public ElementProperties()
    {
    }

    internal PageHeader GetContainer()
    {
        return this.container;
    }

    internal void SetContainer(PageHeader value)
    {
        this.container = value;
    }

    internal ElementProperties.PropertyMode GetHorizontalAlign()
    {
        return this.horizontalAlign;
    }

    internal void SetHorizontalAlign(ElementProperties.PropertyMode value)
    {
        this.horizontalAlign = value;
    }

    internal ElementProperties.PropertyMode GetVerticalAlign()
    {
        return this.verticalAlign;
    }

    internal void SetVerticalAlign(ElementProperties.PropertyMode value)
    {
        this.verticalAlign = value;
    }

    internal njq GetBackground()
    {
        return this.background;
    }

    internal void SetBackground(njq value)
    {
        this.background = value;
    }

    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    /// <summary>
    /// The labels do not match the field names: container is reported as Logger and background as
    /// SimpleLists. Consumers therefore depend on these strings and this order, not on the fields.
    /// The two alignment modes are passed through pq.agbj instead of being added as they are.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        List<ChildNode> list = new List<ChildNode>();
        list.Add(new ChildNode("Output", this.output));
        list.Add(new ChildNode("Logger", this.container));
        list.Add(new ChildNode("Encrypted", pq.agbj(this.horizontalAlign)));
        list.Add(new ChildNode("Nonfatal", pq.agbj(this.verticalAlign)));
        list.Add(new ChildNode("Reference", this.reference));
        list.Add(new ChildNode("ReferencedWords", this.referencedWords));
        list.Add(new ChildNode("RootObject", this.rootObject));
        list.Add(new ChildNode("Shared", this.shared));
        list.Add(new ChildNode("SimpleLists", this.background));
        list.Add(new ChildNode("Tables", this.tables));
        list.Add(new ChildNode("Words", this.words));
        return list.ToArray();
    }

    private HeaderFooterBlock output;

    private PageHeader container;

    /// <summary>
    /// Both alignment modes start as PropertyMode value 2 until a setter changes them.
    /// </summary>
    private ElementProperties.PropertyMode horizontalAlign = (ElementProperties.PropertyMode)2;

    private ElementProperties.PropertyMode verticalAlign = (ElementProperties.PropertyMode)2;

    private vcq reference;

    private djw referencedWords;

    private OptionFlag rootObject;

    private SectionHeaders shared;

    private njq background;

    private OptionFlag tables;

    private ResourceAttributeProvider words;
}
