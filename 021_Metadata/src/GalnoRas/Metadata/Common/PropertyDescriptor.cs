/*
 * Stores a property's name, value type, access-level flags, optional interpreter and tags, all set
 * once by the internal constructor and read-only afterwards. When an interpreter is supplied, the
 * constructor links it back to this descriptor. HasAccessLevel tests the flags, and
 * IsCompatibleValue checks a value's type against the declared one.
 */
using System.Collections.Generic;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Represents a property descriptor
    /// </summary>
    public class PropertyDescriptor
    {
        private string name;
        private MetadataPropertyType type;
        private PropertyAccessLevels accessLevel;
        private IReadOnlyList<PropertyTag> tags;
        private ValueInterpreter interpreter;

        internal PropertyDescriptor(string name, MetadataPropertyType type, PropertyAccessLevels accessLevel, ValueInterpreter interpreter, params PropertyTag[] tags)
        {
            Name = name;
            Type = type;
            AccessLevel = accessLevel;
            Interpreter = interpreter;

            // A null interpreter is allowed, and then the back-link step is skipped.
            if (Interpreter != null)
            {
                Interpreter.SetPropertyDescriptor(this);
            }

            // Calling with no tags gives an empty params array, so Tags is then an empty list.
            Tags = new ReadOnlyList<PropertyTag>(tags);
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            private set
            {
                name = value;
            }
        }

        /// <summary>
        /// Gets the value type of the property.
        /// </summary>
        public MetadataPropertyType Type
        {
            get
            {
                return type;
            }

            private set
            {
                type = value;
            }
        }

        /// <summary>
        /// Gets the access level for the property.
        /// </summary>
        public virtual PropertyAccessLevels AccessLevel
        {
            get
            {
                return accessLevel;
            }

            private set
            {
                accessLevel = value;
            }
        }

        /// <summary>
        /// Gets the tags of the property.
        /// </summary>
        public IReadOnlyList<PropertyTag> Tags
        {
            get { return tags; }
            private set { tags = value; }
        }

        /// <summary>
        /// Gets custom interpreter instance for property value, it may be null.
        /// </summary>
        public ValueInterpreter Interpreter
        {
            get
            {
                return interpreter;
            }

            private set
            {
                interpreter = value;
            }
        }

        /// <summary>
        /// Reads the virtual AccessLevel property, so a subclass override decides the result.
        /// </summary>
        internal bool HasAccessLevel(PropertyAccessLevels accessLevel)
        {
            // Every requested bit must be set. With flags 0b011, asking 0b001 passes but 0b101
            // fails because 0b100 is missing. A zero argument always passes.
            return (AccessLevel & accessLevel) == accessLevel;
        }

        internal virtual bool IsCompatibleValue(PropertyValue value)
        {
            // These four types are rejected before the type comparison, so a descriptor declared
            // with one of them accepts no value.
            if (value.Type == MetadataPropertyType.Metadata
                || value.Type == MetadataPropertyType.MetadataArray
                || value.Type == MetadataPropertyType.PropertyValueArray
                || value.Type == MetadataPropertyType.Object)
            {
                return false;
            }

            // Otherwise the value's type must equal the declared type exactly.
            return value.Type == Type;
        }
    }
}
