using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Properties;
using System.Diagnostics;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents collection of <see cref="XmpPackage"/> elements.
    /// </summary>
    public sealed class XmpPackageBaseCollection : IEnumerable<XmpPackage>
    {
        /// <summary>
        /// Hidden from the debugger so that the collection is inspected through its members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<XmpPackage> packages;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPackageBaseCollection"/> class.
        /// </summary>
        public XmpPackageBaseCollection()
        {
            this.packages = new List<XmpPackage>();
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public int Count
        {
            get { return this.packages.Count; }
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="package">The object to add to the collection.</param>
        public void Add(XmpPackage package)
        {
            if (package == null)
                throw new ArgumentNullException(Resources.ErrXmpEmptyPackage);

            // Duplicates are not checked, so the same package or two packages with the same
            // namespace can both be held; GetPackage returns the first.
            this.packages.Add(package);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="package">The object to remove from the collection.</param>
        public void Remove(XmpPackage package)
        {
            if (package == null)
                throw new ArgumentNullException(Resources.ErrXmpEmptyPackage);

            // Removal uses the package's Equals. A package that is not present is ignored
            // silently.
            this.packages.Remove(package);
        }

        /// <summary>
        /// Gets the array of the packages.
        /// </summary>
        /// <returns>Returns the array of the packages.</returns>
        public XmpPackage[] GetPackages()
        {
            // Returns a new array each call; changing it does not affect the collection.
            return this.packages.ToArray();
        }

        /// <summary>
        /// Gets the package.
        /// </summary>
        /// <param name="namespaceUri">The namespace URI.</param>
        /// <returns>Returns package or null.</returns>
        public XmpPackage GetPackage(string namespaceUri)
        {
            foreach (XmpPackage package in this.packages)
            {
                // A package whose NamespaceUri is null throws here. A null argument matches
                // nothing and yields null.
                if (!package.NamespaceUri.Equals(namespaceUri, StringComparison.OrdinalIgnoreCase))
                    continue;

                return package;
            }

            return null;
        }

        /// <summary>
        /// Removes all packages from a collection.
        /// </summary>
        public void Clear()
        {
            this.packages.Clear();
        }

        IEnumerator<XmpPackage> IEnumerable<XmpPackage>.GetEnumerator()
        {
            return this.packages.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the packages collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // This public non-generic method is the one foreach binds to, so loop items are typed
            // as object unless the loop variable is declared as XmpPackage.
            return this.packages.GetEnumerator();
        }
    }
}
