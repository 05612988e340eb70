/*
 * Registers the site's script and style bundles with ASP.NET optimization. Every virtual path,
 * ignore pattern and content type comes from an integer id via StringResolver.DecodeString, and
 * ResolvePath then passes bundle paths through WidgetFactory.boo. RegisterBundles installs a
 * bundle virtual path provider, forces optimization on and replaces the ignore list before
 * building two script bundles and six style bundles. Each style bundle is made by CreateCssBundle,
 * so its content runs through CssRewriteTransform, which rewrites matched text to prefixed values
 * and sets the content type.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using System.Web.Optimization;
using Galnoras.Assembly;

internal static class BundleConfig
{
    private const int CssContentTypeId = -573985667;

    public static void RegisterBundles()
    {
        BundleTable.VirtualPathProvider = new ae(HostingEnvironment.VirtualPathProvider);
        // Forces bundling on whatever the compilation debug setting is, so pages get combined
        // bundle URLs instead of individual files.
        BundleTable.EnableOptimizations = true;

        var bundles = BundleTable.Bundles;
        // Clearing drops the library's default ignore patterns, so only the four added below
        // apply; OptimizationMode.Always makes them apply whether optimizations are on or off.
        bundles.IgnoreList.Clear();
        foreach (var ignoreId in new[] { -573969424, -573969457, -573969441, -573969617 })
        {
            bundles.IgnoreList.Ignore(StringResolver.DecodeString(ignoreId), OptimizationMode.Always);
        }

        var libraryScripts = new ScriptBundle(ResolvePath(-573969603)).Include(ResolvePaths(
            -573969653, -573969550, -573969569, -573970299, -573970200,
            -573970230, -573970371, -573970334, -573970338, -573970029,
            -573969971, -573970122, -573970074, -573970099, -573968765,
            -573968670, -573968693, -573968842, -573968886, -573968774));
        bundles.Add(libraryScripts);

        // Id -573970371 is also in the library bundle, so the same resolved file ends up in both
        // script bundles.
        var widgetScripts = new ScriptBundle(ResolvePath(-573968469)).Include(ResolvePaths(
            -573968511, -573968395, -573968589, -573968514, -573969276,
            -573969172, -573969188, -573969407, -573969294, -573969317,
            -573969001, -573968953, -573970371, -573969089, -573969086,
            -573971789, -573971763, -573971956, -573971893, -573971581,
            -573971503, -573971688, -573971621, -573972327, -573972258,
            -573972452, -573972405, -573972094, -573972027, -573972219,
            -573972109, -573970754, -573970690));
        // Adds every file in the resolved directory that matches the decoded search pattern, and
        // the true argument includes subdirectories.
        widgetScripts = widgetScripts.IncludeDirectory(ResolvePath(-573970944), StringResolver.DecodeString(-573970824), true);
        bundles.Add(widgetScripts);

        var mainStyles = CreateCssBundle(-573970877).Include(ResolvePaths(
            -573970853, -573970504, -573970537, -573970433, -573970466));
        var secondStyles = CreateCssBundle(-573970639)
            .Include(ResolvePath(-573970675));
        var thirdStyles = CreateCssBundle(-573970589)
            .Include(ResolvePath(-573970612))
            .Include(ResolvePath(-573971289));
        // The fourth and fifth bundles include the same resolved file, -573971210, under different
        // bundle paths.
        var fourthStyles = CreateCssBundle(-573971313)
            .Include(ResolvePath(-573971210));
        var fifthStyles = CreateCssBundle(-573971256)
            .Include(ResolvePath(-573971210));
        var sixthStyles = CreateCssBundle(-573971408)
            .Include(ResolvePath(-573971448))
            .Include(ResolvePath(-573971346));

        bundles.Add(mainStyles);
        bundles.Add(secondStyles);
        bundles.Add(thirdStyles);
        bundles.Add(fourthStyles);
        bundles.Add(fifthStyles);
        bundles.Add(sixthStyles);
    }

    private static string ResolvePath(int id)
    {
        // Bundles get WidgetFactory.boo's return value, not the decoded string itself.
        return WidgetFactory.boo(StringResolver.DecodeString(id));
    }

    private static string[] ResolvePaths(params int[] ids)
    {
        return ids.Select(ResolvePath).ToArray();
    }

    private static Bundle CreateCssBundle(int pathId)
    {
        // A plain Bundle carries only the transforms it is given, so unlike a StyleBundle no CSS
        // minifier runs here; the decoded content type replaces the constructor's "text/css"
        // default.
        return new Bundle(ResolvePath(pathId), new CssRewriteTransform(StringResolver.DecodeString(CssContentTypeId)));
    }

    public sealed class CssRewriteTransform : IBundleTransform
    {
        /// <summary>
        /// Each pair holds two string ids: element 0 decodes to a regex pattern, element 1 to the
        /// text placed after the prefix for each match. Pairs run in array order, so a later
        /// pattern sees the output of earlier ones.
        /// </summary>
        private static readonly int[][] Replacements =
        {
            new[] { -573968042, -573966677 },
            new[] { -573966707, -573966623 },
            new[] { -573966598, -573966630 },
            new[] { -573966785, -573966830 },
            new[] { -573966742, -573966770 },
            new[] { -573966425, -573966461 },
            new[] { -573966356, -573966399 },
            new[] { -573966373, -573966540 },
            new[] { -573966591, -573966495 },
            new[] { -573966522, -573967194 },
            new[] { -573967173, -573967206 },
            new[] { -573967106, -573967139 },
            new[] { -573967311, -573967342 },
            new[] { -573967248, -573967279 },
            new[] { -573966921, -573966954 },
            new[] { -573966870, -573966903 },
            new[] { -573967059, -573967090 },
            new[] { -573966996, -573967027 },
            new[] { -573969757, -573969778 },
            new[] { -573969682, -573969719 },
            new[] { -573969879, -573969905 },
            new[] { -573969822, -573969856 },
        };

        private readonly string contentType;

        public CssRewriteTransform(string contentType = "text/css")
        {
            this.contentType = contentType;
        }

        public void Process(BundleContext context, BundleResponse response)
        {
            if (response == null)
            {
                throw new System.ArgumentNullException(StringResolver.DecodeString(-573968001));
            }

            // Sets Last-Modified from the response's file dependencies so cached bundle content
            // can be revalidated.
            context.HttpContext.Response.Cache.SetLastModifiedFromFileDependencies();

            // Built once per call from a decoded format string, with WidgetFactory.bop() as
            // argument {0}, and put in front of every replacement text below.
            var prefix = string.Format(StringResolver.DecodeString(-573968062), WidgetFactory.bop());

            foreach (var replacement in Replacements)
            {
                response.Content = Regex.Replace(response.Content, StringResolver.DecodeString(replacement[0]), prefix + StringResolver.DecodeString(replacement[1]), RegexOptions.IgnoreCase);
            }

            // This extra replacement runs only when the rewritten content contains a decoded
            // marker string, after all table pairs are applied.
            if (response.Content.Contains(StringResolver.DecodeString(-573969829)))
            {
                response.Content = Regex.Replace(response.Content, StringResolver.DecodeString(-573969483), prefix + StringResolver.DecodeString(-573969526), RegexOptions.IgnoreCase);
            }

            response.ContentType = contentType;
        }
    }
}
