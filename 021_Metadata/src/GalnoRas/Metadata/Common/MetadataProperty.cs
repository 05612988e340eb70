namespace GalnoRas.Metadata.Common
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Tagging;

    /// <summary>
    /// Represents a pair of name and value
    /// that provides information about the source document.
    /// </summary>
    public class MetadataProperty
    {
        /// <summary>
        /// Gets the property name.
        /// </summary>
        /// <value>The property name.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <value>The property value.</value>
        public PropertyValue Value { get; private set; }

        /// <summary>
        /// Gets the property interpreted value.
        /// </summary>
        /// <value>The property value.</value>
        /// <remarks>
        /// Returns null if there is no descriptor or the descriptor has no interpreter;
        /// otherwise, returns the <see cref="P:GalnoRas.Metadata.Common.MetadataProperty.Value">property value</see> converted by the interpreter.
        /// </remarks>
        public PropertyValue InterpretedValue => Descriptor != null && Descriptor.Interpreter != null ? Descriptor.Interpreter.ToInterpretedValue(Value) : null;

        /// <summary>
        /// Gets descriptor that describe property.
        /// </summary>
        /// <value>Descriptor that describe property.</value>
        public PropertyDescriptor Descriptor { get; internal set; }

        /// <summary>
        /// Gets the currently applied property tags.<para />
        /// The tags are used to group properties to facilitate their search and configuration operations.
        /// </summary>
        /// <value>Tags currently associated with the property.</value>
        public IReadOnlyList<PropertyTag> Tags => Descriptor != null ? Descriptor.Tags : _emptyTags;

        internal MetadataProperty(string name, PropertyValue value, PropertyDescriptor descriptor)
        {
            this.Name = name;
            // The value is stored as given. InterpretedValue converts it on every read, so no
            // converted copy is kept.
            this.Value = value;
            this.Descriptor = descriptor;
        }

        /// <summary>
        /// Used when there is no descriptor, so Tags is never null.
        /// </summary>
        private readonly IReadOnlyList<PropertyTag> _emptyTags = new ReadOnlyList<PropertyTag>();
    }
}
