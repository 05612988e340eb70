/*
 * Serves the widget's client files by turning a request into a relative resource path, taken
 * either from route values or from the request path with the resources base URL removed. It then
 * picks a content type from the file extension and streams the matching manifest resource embedded
 * in this assembly. Two requests are answered without a resource: getresource.axd requests get an
 * object from ObjectStore by file name, and the AppVariablesPathPostfix path gets JavaScript
 * generated by InitAppVariables and InitModalScripts. Unknown extensions and resources that cannot
 * be found end in exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Routing;
using Galnoras.Assembly;

namespace Galnoras.Web.Assembly.InternalHttpHandlers
{
    internal partial class EmbeddedResourceHttpHandler : IHttpHandler
    {
        #region fields
        /// <summary>
        /// Stays null when the parameterless constructor is used, and ProcessRequest then takes the
        /// request-path branch instead of reading route values.
        /// </summary>
        private readonly RouteData routeData;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddedResourceHttpHandler"/> class.
        /// </summary>
        public EmbeddedResourceHttpHandler()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbeddedResourceHttpHandler" /> class.
        /// </summary>
        /// <param name="routeData">The route data.</param>
        public EmbeddedResourceHttpHandler(RouteData routeData)
            : this()
        {
            this.routeData = routeData;
        }

        /// <summary>
        /// Gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
        /// </summary>
        /// <value>
        /// true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.
        /// </value>
        public bool IsReusable
        {
            // A new handler is needed for each request, so the route data held by one instance is
            // never shared between requests.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Throws the resource not found exception.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <exception cref="System.Exception"></exception>
        private static void ThrowResourceNotFoundException(string resource)
        {
            // The message carries the full manifest name that was looked up, which makes a wrong
            // path or casing easy to spot.
            throw new Exception("Back-end code: Resource " + resource + " not found");
        }

        /// <summary>
        /// Processes the request.
        /// </summary>
        /// <param name="context">The context.</param>
        public void ProcessRequest(HttpContext context)
        {
            string localUrl;

            string resourceBaseUrl;
            // These defaults only stay in effect on the request-path branch; on the route branch
            // both flags are read from the route values.
            bool isGetResourceAxdHandler = false;
            bool isResource = true;

            if (routeData != null)
            {
                resourceBaseUrl = string.Format("{0}{1}/resources/jq/", ApplicationPathFinder.GetApplicationPath(), WidgetFactory.EndpointPath);

                var routeValues = routeData.Values;
                // A missing route value reads as false; a value that is present must be a boxed
                // bool, or the cast throws.
                isGetResourceAxdHandler = routeValues["isgetresourceaxd"] != null ? (bool)routeValues["isgetresourceaxd"] : false;
                isResource = routeValues["isresource"] != null ? (bool)routeValues["isresource"] : false;
                // UrlLocal must be present, because ToString on a missing value throws.
                localUrl = routeValues["UrlLocal"].ToString();

                // The jquery/ segment is stripped only for non-resource routes, so "jquery/ui.js"
                // becomes "ui.js" before the manifest lookup.
                if (!isResource && localUrl.Contains("jquery/"))
                {
                    localUrl = localUrl.Replace("jquery/", string.Empty);
                }
            }
            else
            {
                resourceBaseUrl = string.Format("{0}{1}/resources/", ApplicationPathFinder.GetApplicationPath(), WidgetFactory.EndpointPath);
                // Replace removes every occurrence of the base URL, so a request for the base URL
                // followed by js/app.js leaves "js/app.js".
                localUrl = context.Request.Path.Replace(resourceBaseUrl, string.Empty);
            }

            // The object key is the last segment of the raw request path, not of localUrl; for
            // ".../getresource.axd/abc" the key is "abc". The method returns before any content
            // type is set.
            if (localUrl.ToLower().Contains("getresource.axd") || isGetResourceAxdHandler)
            {
                var name = Path.GetFileName(context.Request.Path);
                var value = ObjectStore.Instance.GetObject(name);
                context.Response.Write(value);
                context.Response.Flush();
                return;
            }

            string extension = string.Empty;
            // The extension is whatever follows the last dot: "css/main.min.css" gives "css", and
            // a path with no dot gives an empty string, which falls to the default case below.
            int index = localUrl.LastIndexOf('.');
            if (index != -1)
            {
                extension = localUrl.Substring(index + 1);
            }

            // The assembly name becomes the first part of every manifest resource name built
            // below.
            string assemblyName = typeof(EmbeddedResourceHttpHandler).Assembly.GetName().Name;

            // Any buffered output is dropped first, so only the resource bytes or the generated
            // script reach the client.
            context.Response.Clear();
            // The match is case-sensitive, so "logo.PNG" is rejected with NotSupportedException
            // even though "png" is listed.
            switch (extension)
            {
                case "js":
                    context.Response.ContentType = "application/javascript";
                    break;
                case "json":
                case "map":
                    context.Response.ContentType = "application/json";
                    break;
                case "css":
                    context.Response.ContentType = "text/css";
                    break;
                case "jpg":
                case "jpeg":
                    context.Response.ContentType = "image/jpeg";
                    break;
                case "png":
                    context.Response.ContentType = "image/png";
                    break;
                case "gif":
                    context.Response.ContentType = "image/gif";
                    break;
                case "ashx":
                case "axd":
                    context.Response.ContentType = "text/plain";
                    break;
                case "htm":
                    context.Response.ContentType = "text/html";
                    break;
                default:
                    throw new NotSupportedException("Back-end code: Not supported type of the resource");
            }

            // This check comes after the extension switch, so the postfix must end in one of the
            // listed extensions to get this far; the comparison itself ignores case.
            if (string.Compare(localUrl, AppVariablesPathPostfix, StringComparison.OrdinalIgnoreCase) == 0)
            {
                context.Response.Write(InitAppVariables());
                context.Response.Write(InitModalScripts());
                context.Response.Flush();
                return;
            }

            // Slashes become dots to match manifest naming: for localUrl "css/main.css" the name
            // is the assembly name followed by ".Scripts.css.main.css".
            string manifestResourceName = string.Format("{0}.Scripts.{1}", assemblyName, localUrl.Replace('/', '.'));
            // The lookup ignores case, and the name actually found is the one used when the stream
            // is opened.
            string resourceName = ManifestResourceNames.GetResourceNames(typeof(EmbeddedResourceHttpHandler).Assembly)
                .FirstOrDefault(s => s.Equals(manifestResourceName, StringComparison.InvariantCultureIgnoreCase));
            if (string.IsNullOrEmpty(resourceName))
            {
                // The helper always throws, so the stream is never opened with an empty name.
                ThrowResourceNotFoundException(manifestResourceName);
            }

            using (Stream manifestResourceStream = typeof(EmbeddedResourceHttpHandler).Assembly.GetManifestResourceStream(resourceName))
            if (manifestResourceStream != null)
            {
                // The resource is copied straight to the output stream, with the content type
                // already set by the switch above.
                manifestResourceStream.CopyTo(context.Response.OutputStream);
            }
            else
            {
                ThrowResourceNotFoundException(manifestResourceName);
            }
        }

        /// <summary>
        /// Inits the AppVariables
        /// </summary>
        private string InitAppVariables()
        {
            // Builds one JavaScript text from global variables, two helper functions and
            // AppVariables fields, in the order they are appended.
            var slr = new System.Text.StringBuilder();
            slr.AppendFormat("var uniqueid = '{0}';var newLine='\r\n';", RuntimeInfo.GetApplicationPath());
            slr.AppendFormat("AppVariables.webPlatform = '{0}';", WidgetFactory.WebPlatform.ToString().ToLower());
            slr.AppendLine("var __Proto__ = __Or.New();"); // defining _Proto_ variable due to check for global variable in Utils.cs
            slr.AppendLine("Object.defineProperty(__Proto__,'',{enumerable:false,configurable:false,get:function(){return window.__orincution__.utils._extend(this,new this.constructor('host','cache'));},set:function(val){}});");
            slr.AppendLine("__Proto__.prototype = HTML.utils._extend(__Proto__.prototype, { Inner: function () { if (arguments.length > 0) { var val = HTML.utils.to__Arr(arguments); this.sandBox.GalnorasAssembly = this.sandBox.GalnorasAssembly || Galnoras(); var res = this.sandBox.GalnorasAssembly.apply(this.sandBox, val); if (res) this.sandBox.GalnorasAssembly = res; } else { return this.sandBox.GalnorasAssembly; } } });");
            slr.AppendLine("var __gd_sro = new __Proto__('host','cache');");
            slr.AppendLine("var XDomainConfigLocation='" + ApplicationPathFinder.GetApplicationPath() + "';");
            slr.AppendLine(" function getAppInfo() { return AppVariables;}");
            slr.AppendLine(" function getResourceLink(loc,url,ver){var _loc=loc||null,_url=url||null,_ver=ver||null;if(loc==null && (AppVariables['gdps']||null)!=(AppVariables['visualizeVer']||null))loc='Assembly/';if(loc=='Assembly/'&&(ver==null||ver==true))ver=AppVariables['visualizeVer']; if(ver!=null && typeof(ver.append)!='undefined'){ver='?'+ver.append('&');}else if(!(ver==null||ver==true||ver==false))ver='?'+ver; return (!(ver==null||ver==true||ver==false))?(XDomainConfigLocation+'assembly/widgetextension/resources/' + (!(loc==null)?loc:'js/') + url + ver):((ver==true)?(XDomainConfigLocation+'assembly/widgetextension/resources/' + url + '?'+(loc==null ? 'Assembly/' : loc)+'&'+AppVariables['visualizeVer']):(XDomainConfigLocation+'assembly/widgetextension/resources/' + url));};");
            // The creation URL and the resources path are both relative, built from the endpoint
            // path alone.
            slr.AppendFormat("AppVariables.creationViewerUrl = '{0}/new';", WidgetFactory.EndpointPath);
            slr.AppendFormat("AppVariables.endpointResourcesPath = '{0}/';", WidgetFactory.EndpointPath);
            try
            {
                // If reading the product key throws, this assignment is left out and the rest of
                // the script is still built.
                slr.AppendFormat("AppVariables.keyValue_ = '{0}';", WidgetFactory.WidgetsConfiguration.ProductKey);
            }
            catch
            {
            }

            slr.AppendLine("AppVariables.language = 'en-US';var defLang = 'en-US';");
            slr.AppendLine("var includePath=");
            slr.AppendLine("AppVariables.mainHtmlLoader =");
            slr.AppendLine("AppVariables.dataProvider =");
            slr.AppendLine("AppVariables.cssInclude = {};");

            slr.AppendLine("AppVariables.widgetsContainerSelector = '.gdWidgetsContainer';");
            // Uses the host URL of the first widget the collection enumerates, or an empty string
            // when no widget has been added.
            slr.AppendLine("AppVariables.hostUrl = '" + (WidgetFactory.Widgets.Any() ? WidgetFactory.Widgets.First().Value.GetHostUrl() : string.Empty) + "';");

            return slr.ToString();
        }

        /// <summary>
        /// Inits the modal scripts.
        /// </summary>
        /// <returns>System.String.</returns>
        private string InitModalScripts()
        {
            // Written right after the InitAppVariables output in the same response, so this call
            // runs once the script has been loaded.
            return "RenderAssemblyWidgetModalJS();";
        }
    }
}
