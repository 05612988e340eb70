/// <summary>
/// Recursively turns an element tree into a LayoutContainer2 tree built by the ElementFactory7
/// singleton. Each child of the root is tested in order: profile holders become nested containers,
/// a ServiceRegistry's holder children are flattened in its place, and drawable surfaces become
/// leaf boxes. Any other child is dropped.
/// </summary>
internal sealed class NodeFlattener
{
    /// <summary>
    /// The root must be an ElementBase8, since its children are read through that cast; an
    /// ActionDescriptor root is replaced by a new DrawingElement as container source, but its own
    /// children are still walked.
    /// </summary>
    internal static LayoutContainer2 FlattenNodes(IColorProfileHolder root, bool skipActions)
    {
        ElementFactory7 factory = ElementFactory7.GetInstance();
        IColorProfileHolder source;
        if (!(root is ActionDescriptor))
            source = root;
        else
            source = new DrawingElement();

        LayoutContainer2 container = factory.CreateContainer(source);

        foreach (ElementBase8 child in ((ElementBase8)root).GetChildren().Enumerate())
        {
            // When skipActions is set, this test comes first, so ActionDescriptor children never
            // reach any later branch.
            if (skipActions && child is ActionDescriptor)
                continue;

            IColorProfileHolder holder = child as IColorProfileHolder;
            ServiceRegistry registry = child as ServiceRegistry;
            // A child that is both a holder and a ServiceRegistry is handled as a holder.
            if (holder != null)
            {
                // Both default to 1, so a holder without a SettingsStore4 is always kept.
                int timeout = 1;
                int limit = 1;
                ContainerNode2 node = child as ContainerNode2;
                if (node != null)
                {
                    SettingsStore4 settings = node.FindByTag(SettingsStore4.GetName13()) as SettingsStore4;
                    if (settings != null)
                    {
                        // A zero timeout counts as 1 when enabled: timeout 0 and limit 1 drops the
                        // child if IsEnabled is false, but keeps it if true.
                        timeout = settings.GetTimeout() == 0 && settings.IsEnabled() ? 1 : settings.GetTimeout();
                        limit = settings.GetLimit();
                    }
                }

                if (timeout == 0 && limit == 1)
                    continue;

                container.AddChild(FlattenNodes(holder, skipActions));
                continue;
            }

            if (registry != null)
            {
                // Only holder items are flattened, with the same keep rule; other items, surfaces
                // included, are ignored.
                foreach (ElementBase8 item in registry.GetChildren().Enumerate())
                {
                    IColorProfileHolder itemHolder = item as IColorProfileHolder;
                    if (itemHolder != null)
                    {
                        int itemTimeout = 1;
                        int itemLimit = 1;
                        ContainerNode2 itemNode = item as ContainerNode2;
                        if (itemNode != null)
                        {
                            SettingsStore4 itemSettings = itemNode.FindByTag(SettingsStore4.GetName13()) as SettingsStore4;
                            if (itemSettings != null)
                            {
                                itemTimeout = itemSettings.GetTimeout() == 0 && itemSettings.IsEnabled() ? 1 : itemSettings.GetTimeout();
                                itemLimit = itemSettings.GetLimit();
                            }
                        }

                        if (itemTimeout != 0 || itemLimit != 1)
                            container.AddChild(FlattenNodes(itemHolder, skipActions));
                    }
                }

                continue;
            }

            IDrawableSurface surface = child as IDrawableSurface;
            if (surface != null)
                container.AddChild(child is SizeProvider ? new ContextHolder(surface) : new LayoutBox9(surface));
        }

        return container;
    }
}
