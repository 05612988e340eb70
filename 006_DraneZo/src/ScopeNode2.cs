using System;

/// <summary>
/// Node type whose instances are created through the nested builder.
/// </summary>
internal sealed class ScopeNode2 : ItemNode
{
    /// <summary>
    /// Builder for the class <see cref="ScopeNode2"/>.
    /// </summary>
    internal sealed class ScopeBuilder : NamedElement2.ValueHolder<ScopeNode2>
    {
        #region Methods

        /// <summary>
        /// Sets the name of the built element.
        /// </summary>
        /// <param name="elementName"></param>
        public ScopeBuilder WithName(String elementName)
        {
            // Sets the name on the node being built and returns the builder so calls can be
            // chained.
            this.Value.SetName(elementName);
            return this;
        }

        #endregion
    }
}
