/*
 * Builds a list of processing plugins from the flags in a RenderOptions3 and applies it to a
 * document's root element. Each enabled flag adds one plugin, in the fixed order of the checks
 * below. A non-null theme adds one more plugin, configured from the theme's values, at the end.
 * The one-argument overload uses a freshly constructed RenderOptions3.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

[ComVisible(true)]
[Scope(ElementKind.Internal)]
internal static class ProcessorBootstrap
{
    public static void Apply(SvgDocument a)
    {
        // Uses whatever defaults RenderOptions3's constructor gives.
        Apply(a, new RenderOptions3());
    }

    public static void Apply(SvgDocument doc, RenderOptions3 markdownOpts)
    {
        // The order of the Add calls fixes the order in which ApplyToNode receives the plugins.
        List<IBindingResolver> plugins = new List<IBindingResolver>();

        if (markdownOpts.GetShowAxes())
        {
            plugins.Add(new NamespacePrefixFilter());
        }

        if (markdownOpts.GetAllowZoom())
        {
            plugins.Add(new ElementCleaner());
        }

        if (markdownOpts.GetShowTooltips())
        {
            plugins.Add(new ElementResolver());
        }

        if (markdownOpts.GetShowLegend())
        {
            plugins.Add(new VisibleElementRule());
        }

        if (markdownOpts.GetShowFooters())
        {
            plugins.Add(new ValidatorRule());
        }

        if (markdownOpts.GetShowLabels())
        {
            plugins.Add(new ElementFilter2());
        }

        if (markdownOpts.GetShowGridLines())
        {
            plugins.Add(new SvgElementFilter());
        }

        if (markdownOpts.GetShowBorders())
        {
            plugins.Add(new ItemPruner());
        }

        if (markdownOpts.GetShowHeaders())
        {
            plugins.Add(new XmlElementNormalizer());
        }

        if (markdownOpts.GetAllowPan())
        {
            plugins.Add(new StyleFixer());
        }

        if (markdownOpts.GetAllowSelection())
        {
            plugins.Add(new LengthTextConverter());
        }

        if (markdownOpts.GetAllowResize())
        {
            plugins.Add(new dix());
        }

        // The theme plugin is built only when a theme is set. It is always added after every
        // flag-based plugin.
        if (markdownOpts.GetTheme() != null)
        {
            // The options object is filled with values read from the theme, and the plugin
            // receives one more theme value through exct before it is added.
            rtm.rtq imgOptions = new rtm.rtq();
            imgOptions.exfc = markdownOpts.GetTheme().dsfp();
            imgOptions.exfe = new rtm.rtt()
            {
                exfr = markdownOpts.GetTheme().dsfr(),
                exfs = markdownOpts.GetTheme().dsft()
            };
            imgOptions.exfa = markdownOpts.GetTheme().dsfl();
            rtm imgPlugin = new rtm(imgOptions);
            imgPlugin.exct(markdownOpts.GetTheme().dsfn());

            plugins.Add(imgPlugin);
        }

        // The list can be empty if no flag is set and there is no theme.
        NodeFilterExtensions.ApplyToNode(doc.RootElement, plugins);
    }
}
