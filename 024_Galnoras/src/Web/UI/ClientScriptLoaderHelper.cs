namespace Galnoras.Web.UI
{
    using System.Text;
    using System.Web;

    /// <summary>
    /// Helps to build client links and scripts, which need to be used to load all viewer dependencies and viewer scripts.
    /// All properties are optional.
    /// </summary>
    public class ClientScriptLoaderHelper: IHtmlString
    {
        /// <summary>
        /// Starts as false; only UseHttpHandlers sets it.
        /// </summary>
        protected bool _useHttpHandlers;
        private readonly IApplicationPathFinder applicationPathFinder;
        /// <summary>
        /// Each of these flags only controls whether its own tag is written. All other tags are
        /// always written.
        /// </summary>
        private bool loadJquery = true;
        private bool loadJqueryUi = true;
        private bool loadKnockoutJs = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientScriptLoaderHelper"/> class.
        /// </summary>
        public ClientScriptLoaderHelper()
        {
            this.applicationPathFinder = new ApplicationPathFinder();
        }

        /// <summary>
        /// Sets a boolean value to load jQuery or not. Boolean value is <c>true</c> by default.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientScriptLoaderHelperObject). Allows calls to be chained.</returns>
        public ClientScriptLoaderHelper LoadJquery(bool loadJquery = true)
        {
            this.loadJquery = loadJquery;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to load jQuery UI or not. Boolean value is <c>true</c> by default.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientScriptLoaderHelperObject). Allows calls to be chained.</returns>
        public ClientScriptLoaderHelper LoadJqueryUi(bool loadJqueryUi = true)
        {
            this.loadJqueryUi = loadJqueryUi;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to load knockout.js or not. Boolean value is <c>true</c> by default.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientScriptLoaderHelperObject). Allows calls to be chained.</returns>
        public ClientScriptLoaderHelper LoadKnockoutJs(bool loadKnockoutJs = true)
        {
            this.loadKnockoutJs = loadKnockoutJs;
            return this;
        }

        /// <summary>
        /// Sets a boolean value to use http handlers or not. Boolean value is <c>true</c> by default.
        /// </summary>
        /// <returns>The ReferenceEquals(this, clientScriptLoaderHelperObject). Allows calls to be chained.</returns>
        public ClientScriptLoaderHelper UseHttpHandlers(bool useHttpHandlers = true)
        {
            this._useHttpHandlers = useHttpHandlers;
            return this;
        }

        /// <summary>
        /// Builds and returns client script.
        /// </summary>
        /// <returns>The client script representing viewer dependencies that are responsible for rendering documents.</returns>
        public override string ToString()
        {
            var applicationPath = applicationPathFinder.GetApplicationPath();

            var sb = new StringBuilder();

            var scriptFormat = @"<script type=""text/javascript"" src=""{0}/{1}{2}""></script>";
            // The result is used again below as a format string for each resource name, so any
            // braces in the application path or the constants are read as placeholders there.
            scriptFormat = string.Format(scriptFormat, applicationPath, Constants.SCRIPT_LOADING_OPTION_FOR_JAVASCRIPT, _useHttpHandlers ? Constants.HTTP_HANLDER_GENERATOR_EXTENSION : string.Empty);

            var linkFormat = @"<link rel=""stylesheet"" type=""text/css"" href=""{0}/{1}{2}"" />";
            linkFormat = string.Format(linkFormat, applicationPath, Constants.SCRIPT_LOADING_OPTION_FOR_JAVASCRIPT, _useHttpHandlers ? Constants.HTTP_HANLDER_GENERATOR_EXTENSION : string.Empty);

            var argString = string.Empty;

            // Tags are written in this order, and browsers run ordinary script tags in document
            // order, so the libraries are available to every script listed after them.
            if (loadJquery)
            {
                argString = string.Format(scriptFormat, @"jquery/jquery-2.0.3");
                sb.Append(argString);
            }

            if (loadJqueryUi)
            {
                argString = string.Format(scriptFormat, @"jquery/jquery-ui-1.10.3.custom");
                sb.Append(argString);
            }

            if (loadKnockoutJs)
            {
                argString = string.Format(scriptFormat, @"knockout/knockout-3.0.0");
                sb.Append(argString);
            }

            argString = string.Format(scriptFormat, @"crypto/sha256");
            sb.Append(argString);

            argString = string.Format(scriptFormat, @"core/Common");
            sb.Append(argString);

            var format = @"<link rel=""stylesheet"" type=""text/css"" href=""{0}/{1}{2}"" />";
            format = string.Format(format, applicationPath, Constants.SCRIPT_LOADING_OPTION_FOR_JAVASCRIPT, _useHttpHandlers ? Constants.HTTP_HANLDER_GENERATOR_EXTENSION : string.Empty);

            argString = string.Format(scriptFormat, @"viewer/Shims");
            sb.Append(argString);

            // The typeof guard keeps an existing GalnorasComparison object and only adds
            // properties to it. The doubled braces become {} after string.Format.
            format = @"<script type=""text/javascript"">
                       if(typeof(GalnorasComparison) == 'undefined')
                           GalnorasComparison = {{}};
                        GalnorasComparison.ApplicationPath = '{0}';
                   </script>";
            argString = string.Format(format, applicationPath);
            sb.Append(argString);
            format = @"<script type=""text/javascript"">
                        if(typeof(GalnorasComparison) == 'undefined')
                           GalnorasComparison = {{}};
                        GalnorasComparison.UseHttpHandlers = {0};
                   </script>";
            // bool.ToString gives "True", so it is lowercased to form a valid JavaScript literal.
            argString = string.Format(format, _useHttpHandlers.ToString().ToLower());
            sb.Append(argString);

            argString = string.Format(scriptFormat, @"core/Request");
            sb.Append(argString);

            // The stylesheets follow all the script tags.
            var link = string.Format(linkFormat, @"viewer/css/viewer");
            sb.Append(link);

            link = string.Format(linkFormat, @"viewer/css/common");
            sb.Append(link);

            link = string.Format(linkFormat, @"viewer/css/dropdown-menu");
            sb.Append(link);

            return sb.ToString();
        }

        /// <summary>
        /// Implemented explicitly so that Razor writes the tags as raw markup instead of
        /// HTML-encoding them.
        /// </summary>
        string IHtmlString.ToHtmlString()
        {
            return this.ToString();
        }
    }
}
