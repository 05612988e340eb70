namespace GalnoRas.Editor
{
    using System;

    namespace Formats // Provides set of format interfaces declaration
    {
        /// <summary>
        /// Equality is part of the contract, so formats can serve as dictionary keys and be
        /// compared.
        /// </summary>
        public interface IDocumentFormat : IEquatable<IDocumentFormat>
        {
            /// <summary>
            /// Format name
            /// </summary>
            string Name { get; }

            /// <summary>
            /// Format extension
            /// </summary>
            string Extension { get; }

            /// <summary>
            /// Format mime code
            /// </summary>
            string Mime { get; }
        }
    }
}
