using System.Collections.Generic;

/// <summary>
/// Provides extended functionality for resource loading.
/// </summary>
internal static partial class ArchiveExpander
{
    /// <summary>
    /// Enumerates input resources from newly generated resources.
    /// </summary>
    /// <param name="source">The source that may enumerate entries.</param>
    /// <param name="expand">Whether the entries of the source are expanded.</param>
    /// <param name="item">The item that owns the source.</param>
    /// <param name="loadOptions">The options to load resources.</param>
    /// <returns>Returns enumeration of input resources.</returns>
    internal static IEnumerable<IConvertibleItem> EnumerateResources(object source, bool expand, ConversionItem item, ILoadOptions loadOptions)
    {
        IEntryEnumerable resourceLoader = source as IEntryEnumerable;
        if (resourceLoader == null || !expand)
        {
            yield break;
        }

        item.LoaderInstance.Logger.Trace(string.Format("Start enumerating resources of {0}.", item.GetSourceName()));
        if (item.CheckLoadTypeDeclaration())
        {
            item.LoaderInstance.Logger.Trace(string.Format("Stop enumerating resources of {0}: The resource loader can not verify its declared load type.", item.GetSourceName()));
            yield break;
        }

        item.Configure();

        foreach (ConvertibleEntry resource in resourceLoader.EnumerateSources())
        {
            ConversionItem resourceFactory;
            try
            {
                resourceFactory = item.CreateNestedItem(resource.Name, () => resource.Provide());
            }
            catch
            {
                resourceFactory = null;
            }

            if (resourceFactory == null) continue;

            var resources2 = EnumerateItems(resourceFactory, loadOptions);
            foreach (IConvertibleItem resource2 in resources2)
            {
                yield return resource2;
            }
        }

        item.LoaderInstance.Logger.Trace(string.Format("Stop enumerating resources of {0}.", item.GetSourceName()));
    }
}
