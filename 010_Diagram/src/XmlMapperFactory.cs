/*
 * Overrides five factory methods of DefaultMapperXMLFactory so that Geom, Act, Layout, PageLayout
 * and PageProps elements get the mapper types chosen here, each built from the element and the
 * owner. Factory methods not overridden here keep the base behaviour.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class XmlMapperFactory : DefaultMapperXMLFactory

{
    public XmlMapperFactory()
    {
    }

    public override GeometryRowReader CreateGeomMapperXML(Geom geom, DisposableBase2 owner)
    {
        return new GeometryWriter(geom, owner);
    }

    public override ActFlyoutLoader CreateActMapperXML(Act act, DisposableBase2 owner)
    {
        return new aug(act, owner);
    }

    public override LayoutSerializer CreateLayoutMapperXML(Layout layout, DisposableBase2 owner)
    {
        return new LayoutWriter(layout, owner);
    }

    public override PageLayoutWriter CreatePageLayoutMapperXML(PageLayout pageLayout, DisposableBase2 owner)
    {
        return new PageLayoutWriter2(pageLayout, owner);
    }

    public override PagePropsBinding CreatePagePropsMapperXML(PageProps pageProps, DisposableBase2 owner)
    {
        return new deb(pageProps, owner);
    }
}
