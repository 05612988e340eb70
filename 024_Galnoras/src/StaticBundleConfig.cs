/*
 * Registers script and style bundles with the ASP.NET optimization framework, building every
 * bundle path and file path through GalnorasSignature.GetResourceUrl. RegisterBundles installs a
 * custom virtual path provider, forces optimization on, resets the ignore list and then adds five
 * bundles. The nested CssBundleTransform rewrites root-relative url() references in the style
 * bundle so they point under GalnorasSignature.GetResourcePath.
 */
using System;
using System.Web;
using System.Web.Hosting;
using System.Web.Optimization;
using System.Text.RegularExpressions;
using Galnoras.Web.UI.Signature;

internal static class StaticBundleConfig
{
    public static void RegisterBundles()
    {
        // Because the provider is set first, file lookups for every bundle below go through
        // BundleVirtualPathProvider, which wraps the hosting environment's provider.
        System.Web.Optimization.BundleTable.VirtualPathProvider = new BundleVirtualPathProvider(System.Web.Hosting.HostingEnvironment.VirtualPathProvider);
        // Forces bundling and minification even in debug mode. While this stays true, the
        // WhenDisabled rule below does not take effect, so .min files are bundled.
        BundleTable.EnableOptimizations = true;

        BundleCollection bundles = BundleTable.Bundles;

        // Drops the default ignore rules. Files matching the patterns below that use
        // OptimizationMode.Always are left out of every bundle in both modes.
        bundles.IgnoreList.Clear();

        bundles.IgnoreList.Ignore("*.debug.js", OptimizationMode.Always);
        bundles.IgnoreList.Ignore("*.min.*", OptimizationMode.WhenDisabled);
        bundles.IgnoreList.Ignore("*.pack.js", OptimizationMode.Always);
        bundles.IgnoreList.Ignore("*.map.js", OptimizationMode.Always);


        // ScriptBundle adds JS minification, and files are concatenated in include order, so
        // jQuery comes ahead of the Bootstrap plugins that use it.
        var appt = new ScriptBundle(GalnorasSignature.GetResourceUrl("~/app/galnoras-ui-signature"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/jquery/1.8.3/jquery.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/modifications/modifications.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/knockout/3.1.0/knockout.mapping-latest.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/EventEmitter/EventEmitter.min.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/loader/ajax_loader.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/download/download.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/dragdrop/dragdrop.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/popover.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/tooltip.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/dropdown.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/modal.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/transition.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/affix.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/alert.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/button.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/carousel.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/collapse.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/scrollspy.js"));
        appt.Include(GalnorasSignature.GetResourceUrl("scripts/bootstrap/tab.js"));
        bundles.Add(appt);


        var appas = new ScriptBundle(GalnorasSignature.GetResourceUrl("~/app/galnoras-lib-signature"));
        appas.Include(GalnorasSignature.GetResourceUrl("scripts/sammyjs/0.7.4/sammy.js"), GalnorasSignature.GetResourceUrl("scripts/sammyjs/0.7.4/sammy.json.js"),
            GalnorasSignature.GetResourceUrl("scripts/sammyjs/0.7.4/sammy.cache.js"), GalnorasSignature.GetResourceUrl("scripts/sammyjs/0.7.4/sammy.mustache.js"),
            GalnorasSignature.GetResourceUrl("scripts/sammyjs/0.7.4/sammy.storage.js"));
        // Pulls in every .js file under scripts/jqueryui, subdirectories included, except names
        // matched by the ignore list such as *.debug.js.
        appas.IncludeDirectory(GalnorasSignature.GetResourceUrl("scripts/jqueryui/"), "*.js", true);
        bundles.Add(appas);

        // A plain Bundle carrying only CssBundleTransform applies no CSS minification; the
        // transform only rewrites url() paths and sets the content type.
        var styles = new Bundle(GalnorasSignature.GetResourceUrl("~/style/signature_css"), new CssBundleTransform("text/css"));
        styles.Include(GalnorasSignature.GetResourceUrl("content/style_office.css"));
        bundles.Add(styles);

        // Single-file bundle of a pre-minified script, still run through JsMinify.
        bundles.Add(new Bundle(GalnorasSignature.GetResourceUrl("~/signature_js")) { Transforms = { new JsMinify() } }.Include(
            GalnorasSignature.GetResourceUrl("scripts/libs-signature.min.js")));

        var jsbundle = new Bundle(GalnorasSignature.GetResourceUrl("~/signature_render_js")) { Transforms = { new JsMinify() } }
        .Include(
            GalnorasSignature.GetResourceUrl("scripts/fontendtemplate.min.js"),
            GalnorasSignature.GetResourceUrl("scripts/app_signature_render.min.js"));
        bundles.Add(jsbundle);
    }

    public sealed class CssBundleTransform : IBundleTransform
    {
        private readonly String contentType;

        public CssBundleTransform(string contentType = "text/css")
        {
            this.contentType = contentType;
        }

        /// <summary>
        /// The rewrites run in sequence, each on the output of the previous one. Example with a
        /// resource path of /res: url("/img/a.png") becomes url("/res/img/a.png"), while the
        /// negative lookahead leaves a protocol-relative url(//host/x) untouched.
        /// </summary>
        public void Process(BundleContext context, BundleResponse response)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            // Requires a non-null context with an HTTP context; the Last-Modified header is taken
            // from the bundled files.
            context.HttpContext.Response.Cache.SetLastModifiedFromFileDependencies();
            var replaceUrl = string.Format("{0}", GalnorasSignature.GetResourcePath());
            response.Content = Regex.Replace(response.Content, @"url\(""/(?!data:|/)", "url(\"" + replaceUrl + "/", RegexOptions.IgnoreCase);
            response.Content = Regex.Replace(response.Content, @"url\('/(?!data:|/)", "url('" + replaceUrl + "/", RegexOptions.IgnoreCase);
            response.Content = Regex.Replace(response.Content, @"url\(/(?!data:|/)", "url(" + replaceUrl + "/", RegexOptions.IgnoreCase);
            // Catches url(" followed by one or more single quotes and a slash; for example,
            // url("''/a.png") becomes url("/res/a.png"), dropping the stray quotes.
            response.Content = Regex.Replace(response.Content, @"url\(""('+)/(?!data:|/)", "url(\"" + replaceUrl + "/", RegexOptions.IgnoreCase);
            // These /resources/ forms run after the broader rules above and act on the content
            // those rules produced.
            response.Content = Regex.Replace(response.Content, @"url\('/resources/", "url('" + replaceUrl + "/resources/", RegexOptions.IgnoreCase);
            response.Content = Regex.Replace(response.Content, @"url\(""'/resources/", "url(\"" + replaceUrl + "/resources/", RegexOptions.IgnoreCase);
            response.Content = Regex.Replace(response.Content, @"url\(/resources/", "url(" + replaceUrl + "/resources/", RegexOptions.IgnoreCase);
            // Set after the rewrites; it defaults to text/css unless the constructor was given
            // another type.
            response.ContentType = this.contentType;
        }
    }
}
