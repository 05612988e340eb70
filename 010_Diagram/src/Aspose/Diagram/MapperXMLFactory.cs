/*
 * Builds the XML mapper object for each diagram section type. Each mapper is made from the section
 * object and the DisposableBase2 helper passed in; the factory keeps no state.
 */
using Aspose.Diagram.Saving;


namespace Aspose.Diagram
{
    /// <summary>
    /// The methods are virtual, so a derived factory can return a different instance of a mapper's
    /// type for any section.
    /// </summary>
    internal class MapperXMLFactory
    {
        public MapperXMLFactory()
        {
        }

        /// <summary>
        /// Every call constructs a new mapper. Nothing is cached, so two calls for one section give
        /// two separate objects.
        /// </summary>
        public virtual EventWriter2 CreateEventMapperXML(Event event_, DisposableBase2 xmlHelper)
        {
            return new EventWriter2(event_, xmlHelper);
        }

        public virtual GeometryRowReader CreateGeomMapperXML(Geom geom, DisposableBase2 xmlHelper)
        {
            return new GeometryRowReader(geom, xmlHelper);
        }

        public virtual ActFlyoutLoader CreateActMapperXML(Act act, DisposableBase2 xmlHelper)
        {
            return new ActFlyoutLoader(act, xmlHelper);
        }

        public virtual LayoutSerializer CreateLayoutMapperXML(Layout layout, DisposableBase2 xmlHelper)
        {
            return new LayoutSerializer(layout, xmlHelper);
        }

        public virtual PageLayoutWriter CreatePageLayoutMapperXML(PageLayout pagelayout, DisposableBase2 xmlHelper)
        {
            return new PageLayoutWriter(pagelayout, xmlHelper);
        }

        public virtual PagePropsBinding CreatePagePropsMapperXML(PageProps pageProps, DisposableBase2 xmlHelper)
        {
            return new PagePropsBinding(pageProps, xmlHelper);
        }

        public virtual ProtectionMapperXML CreateProtectionMapperXML(Protection protection, DisposableBase2 xmlHelper)
        {
            return new ProtectionMapperXML(protection, xmlHelper);
        }

        public virtual BlockWriter CreateTextBlockMapperXML(TextBlock textBlock, DisposableBase2 xmlHelper)
        {
            return new BlockWriter(textBlock, xmlHelper);
        }
    }
}
