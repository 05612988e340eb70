/*
 * Describes an element type that carries two read-write attributes, whose names come from the
 * resource string table.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed partial class MappingRegistration : ElementDescriptorBase
    {
        public override void RegisterOptions()
        {
            RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
            RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
        }

        public override Type ItemType
        {
            get
            {
                return itemType;
            }
        }

        protected override Type KeyType
        {
            get
            {
                return ElementSupport.ElementType;
            }
        }

        /// <summary>
        /// The static constructor runs once before the class is first used, so ItemType returns
        /// EntryType for every instance.
        /// </summary>
        static MappingRegistration()
        {
            itemType = typeof(EntryType);
        }
    }
}
