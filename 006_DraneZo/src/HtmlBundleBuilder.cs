/*
 * Keeps track of the resources produced while an HTML bundle is written, targeting either an
 * output folder or a writable zip stream. Each public constructor records its target and
 * strategies and builds the bundle structure. It then resolves the output location once, using an
 * empty CSS URL request, and names a stylesheet folder only when that call returns non-null. Two
 * queues hold pending styles and scripts, and two maps hold per-resource URI lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal partial class HtmlBundleBuilder : HtmlSaveBase
{

        internal sealed partial class ResourceKeeper : HtmlSaveBase.KeeperBase, Aspose.Builder.HTML.IHtmlResourceKeeperCallback
        {
        System.String m_defaultName = StringLookup.Load(-343592931);
        /// <summary>
        /// The queue is first-in, first-out, so styles leave in the order they were queued.
        /// Readonly fixes the queue instance, not its contents.
        /// </summary>
        internal readonly System.Collections.Generic.Queue<System.String> pending_styles = new System.Collections.Generic.Queue<System.String>();
        internal readonly System.Collections.Generic.Queue<System.String> pending_scripts = new System.Collections.Generic.Queue<System.String>();
        
        System.Int32 current = 1;
        /// <summary>
        /// Keyed by resource URI, holding one content type string per URI.
        /// </summary>
        System.Collections.Generic.Dictionary<System.String, System.String> per_resource_uri_content_type_map = new System.Collections.Generic.Dictionary<System.String, System.String>();
        /// <summary>
        /// Maps a special origin string to the resource URI chosen for it.
        /// </summary>
        System.Collections.Generic.Dictionary<System.String, System.String> special_origin_to_resource_uri_map = new System.Collections.Generic.Dictionary<System.String, System.String>();

        /// <summary>
        /// Leaves the directory, stream and strategies at their defaults.
        /// </summary>
        protected internal ResourceKeeper() {
        }
        public ResourceKeeper(System.String outputDirectory, DraneZo.HtmlSaveOptions.CssUrlMakingStrategy cssMakingStrategy) {
            // A null folder fails with ArgumentNullException before any field is set.
            if (outputDirectory == null) {
                throw new System.ArgumentNullException(StringLookup.Load(-343731487));
            }
            m_directory = outputDirectory;
            pagesInfo = new Aspose.Builder.HTML.HtmlBundleStructure(m_directory);
            m_cssUrlMakingStrategy = cssMakingStrategy;
            DraneZo.HtmlSaveOptions.CssUrlRequestInfo info = new DraneZo.HtmlSaveOptions.CssUrlRequestInfo();
            // Called with a fresh, empty request info and true. A null result leaves
            // StylesheetFolder null.
            var res = ResolveOutputDir(info, true);
            pagesInfo.StylesheetFolder = res != null ? StringLookup.Load(-343592940) : null;
        }

        public ResourceKeeper(
            System.IO.Stream zipStream,
            DraneZo.HtmlSaveOptions.CssUrlMakingStrategy cssUrlMakingStrategy,
            DraneZo.HtmlSaveOptions.CssSavingStrategy cssSavingStrategy,
            DraneZo.HtmlSaveOptions.ResourceSavingStrategy resourceSavingStrategy,
            DraneZo.HtmlSaveOptions.HtmlPageMarkupSavingStrategy pageMarkupSavingStrategy,
            DraneZo.HtmlSaveOptions.PartsEmbeddingModes embeddingParts,
            ResourceKeeper.BundleOptions _compressionLevel) {
            // Null and read-only streams are rejected with ApplicationException, unlike the folder
            // constructor's ArgumentNullException.
            if (zipStream == null) {
                throw new System.ApplicationException(StringLookup.Load(-343592759));
            }
            if (!zipStream.CanWrite) {
                throw new System.ApplicationException(StringLookup.Load(-343592731));
            }
            m_zipStream = zipStream;
            // A zip target has no directory, so the bundle structure is built from a fixed loaded
            // name instead of a path.
            m_directory = null;
            pagesInfo = new Aspose.Builder.HTML.HtmlBundleStructure(StringLookup.Load(-343592801));
            m_cssUrlMakingStrategy = cssUrlMakingStrategy;
            m_cssSavingStrategy = cssSavingStrategy;
            m_resourceSavingStrategy = resourceSavingStrategy;
            m_pageMarkupSavingStrategy = pageMarkupSavingStrategy;
            m_embeddingPolicy = embeddingParts;
            m_compressionLevel = _compressionLevel;
            DraneZo.HtmlSaveOptions.CssUrlRequestInfo info = new DraneZo.HtmlSaveOptions.CssUrlRequestInfo();
            // This is the same stylesheet-folder resolution as the folder constructor, run after
            // every strategy field is assigned.
            var res = ResolveOutputDir(info, true);
            pagesInfo.StylesheetFolder = res != null ? StringLookup.Load(-343592940) : null;
        }
        }
}
