using System;
using System.Configuration;
using System.IO;
using System.Web;
using Galnoras.Data.Json.Signature;

namespace Galnoras.Data.Json
{
    /// <summary>
    /// Default implementation of IRepositoryPathFinder
    /// </summary>
    public class RepositoryPathFinder : IRepositoryPathFinder
    {
        /// <summary>
        /// App settings key which defines base path for repo in case if it's not web.
        /// </summary>
        public const string RepoBasePathKey = "GalnorasRepoBasePath";

        /// <summary>
        /// Finds paths for the specified repository name. Depends on whether its runs within web or not.
        /// </summary>
        /// <param name="repository">The repository name.</param>
        /// <returns>The full path of the repository.</returns>
        public string Find( string repository ) {
            // Outside a request, for example on a background thread or in a test,
            // HttpContext.Current is null, so the path comes from configuration instead.
            var context = HttpContext.Current;
            if ( context == null )
                return this.NonHttpContext( repository );

            // application state related approach
            var basePath = context.Application == null ? null : (string) context.Application[RepoBasePathKey];
            if ( !string.IsNullOrWhiteSpace( basePath ) )
                return Path.Combine( basePath, repository );

            // server related approach 
            if ( context.Server == null )
                return this.NonHttpContext( repository );

            // In a web request the app setting is not consulted. For example, "signdocs" resolves
            // to json_data\signdocs under the web root.
            return context.Server.MapPath( string.Format( "~/json_data/{0}", repository ) );
        }

        private string NonHttpContext( string repository ) {
            // The app setting is used when present. Otherwise the path is the application base
            // directory.
            var baseDir = ConfigurationManager.AppSettings[RepoBasePathKey] ?? AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            return Path.Combine( baseDir, repository ); }
    }
}
