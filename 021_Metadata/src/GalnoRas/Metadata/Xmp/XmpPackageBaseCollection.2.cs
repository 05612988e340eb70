namespace GalnoRas.Metadata.Xmp
{
    using System;
    using System.Collections;

    /// <summary>
    /// Represents the base collection of <see cref="XmpPackage" />.
    /// </summary>
    /// <version>1.0.0.0</version>
    internal sealed class XmpPackageBaseCollection : CollectionBase
    {
        #region Methods

        /// <summary>
        /// Gets all <see cref="XmpPackage" /> from collection.
        /// </summary>
        /// <returns>Collection of packages.</returns>
        /// <version>1.0.0.0</version>
        public XmpPackage[] GetPackages()
        {
            // Returns an empty array, never null, so callers can enumerate without a check.
            if (Count <= 0)
            {
                return new XmpPackage[0];
            }
            // A fresh array is built on each call; the packages in it are the stored instances.
            var packages = new XmpPackage[Count];
            for (var i = 0; i < Count; i++)
            {
                packages[i] = (XmpPackage)List[i];
            }
            return packages;
        }

        /// <summary>
        /// Adds an <see cref="XmpPackage" /> to collection.
        /// </summary>
        /// <param name="package">Instance of <see cref="XmpPackage" />.</param>
        /// <exception cref="ArgumentNullException"><paramref name="package" /> is null.</exception>
        /// <version>1.0.0.0</version>
        public void Add(XmpPackage package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package", "Package cannot be null.");
            }
            // No duplicate check is made here; XmpPacketWrapper.AddPackage rejects repeated
            // namespace URIs before calling this.
            List.Add(package);
        }

        /// <summary>
        /// Gets package by namespace URI.
        /// </summary>
        /// <param name="namespaceUri">The namespace URI of needed <see cref="XmpPackage" />.</param>
        /// <returns>Instance of <see cref="XmpPackage" />.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="namespaceUri" /> is null or empty.</exception>
        /// <version>1.0.0.0</version>
        public XmpPackage GetPackage(string namespaceUri)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri", "Namespace URI cannot be null or empty.");
            }
            if (List == null || Count == 0)
            {
                return null;
            }
            foreach (XmpPackage package in List)
            {
                // Returns the first case-insensitive match. A stored package with a null
                // NamespaceUri throws NullReferenceException here.
                if (package.NamespaceUri.Equals(namespaceUri, StringComparison.OrdinalIgnoreCase))
                {
                    return package;
                }
            }
            return null;
        }

        /// <summary>
        /// Remove <see cref="XmpPackage" /> from collection.
        /// </summary>
        /// <param name="package">Instance of <see cref="XmpPackage" />.</param>
        /// <exception cref="ArgumentNullException"><paramref name="package" /> is null.</exception>
        /// <version>1.0.0.0</version>
        public void Remove(XmpPackage package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package", "Package cannot be null.");
            }
            // CollectionBase throws ArgumentException when the package is not in the list.
            List.Remove(package);
        }

        #endregion
    }
}
