using Newtonsoft.Json.Serialization;

namespace Galnoras.Web.Assembly.InternalHttpHandlers
{
    /// <summary>
    /// Class LowercaseContractResolver.
    /// </summary>
    internal class LowercaseContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LowercaseContractResolver"/> class.
        /// </summary>
        public LowercaseContractResolver()
        {
        }

        /// <summary>
        /// Resolves the name of the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>System.String.</returns>
        protected override string ResolvePropertyName(string propertyName)
        {
            // Property names are lower-cased whole, e.g. "FileName" becomes "filename". Names that
            // differ only in case map to the same JSON name.
            return propertyName.ToLower();
        }
    }
}
