  using System;
using System.Configuration;
using System.IO;
using System.Web;


namespace Galnoras.Data.Json
{

    /// <summary>
    /// Json file repository path finder.
    /// </summary>
    public class RepositoryPathFinder : IRepositoryPathFinder
    {

        /// <summary>
        /// Json file repository base path key.
        /// </summary>
        public const string RepoBasePathKey = "GalnorasRepoBasePath";

        /// <summary>
        /// Find path to json repository file.
        /// </summary>
        /// <param name="repository">Repository name.</param>
        /// <returns>Path to json repository file.</returns>
        public string Find(string repository)
        {
            // Without an HTTP context the path comes from the GalnorasRepoBasePath app setting,
            // else the install directory.
            var ctx = HttpContext.Current;
            if (ctx == null)
            {
                return FindRepositoryPath(repository);
            }
            // try to find path in application variable
            var basePath = ctx.Application != null ? (string)ctx.Application[RepoBasePathKey] : null;
            if (!String.IsNullOrWhiteSpace(basePath))
            {
                return Path.Combine(basePath, repository);
            }

            // Falls back to the site's App_Data folder; without a Server object, to the same
            // lookup as the no-context case.
            return ctx.Server == null ? FindRepositoryPath(repository) : ctx.Server.MapPath(String.Format("~/App_Data/{0}", repository));

        }

        private static string FindRepositoryPath(string repo)
        {
            // An empty setting is still used, unlike the blank check on the application variable.
            var path = ConfigurationManager.AppSettings[RepoBasePathKey] ?? AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            return Path.Combine(path, repo);
        }
    }
}
