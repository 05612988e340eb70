using System;
using System.Collections.Generic;
using System.Xml;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Tagging;

namespace GalnoRas.Metadata.Standards.DublinCore
{
    /// <summary>
    /// Provides the abstraction for Dublin Core XMP document information.
    /// </summary>
    public sealed partial class DublinCorePackage : CustomPackage
    {
        #region Constructors and Destructors

        /// <summary>
        /// GetOuterXml serializes this node, including the node's own element.
        /// </summary>
        readonly XmlNode node;
        /// <summary>
        /// Every descriptor that CreateProperty adds for a new name gets these access levels.
        /// </summary>
        readonly PropertyAccessLevels accessLevels;

        /// <summary>
        /// The base package is tagged with MetadataType.DublinCore.
        /// </summary>
        internal DublinCorePackage(XmlNode node, PropertyAccessLevels accessLevels) : base(MetadataType.DublinCore)
        {
            this.node = node;
            this.accessLevels = accessLevels;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets entity or entities responsible for making contributions to the document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#contributor" />
        public string Contributor
        {
            // Each getter resolves its tag name from a fixed key, reads the stored value and
            // converts it with ToClass<string>.
            get { return this.GetValue(StringTable.GetTagName(-510361218)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets coverage as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#coverage" />
        public string Coverage
        {
            get { return this.GetValue(StringTable.GetTagName(-510361263)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets entity or entities primarily responsible for creating the document content as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#creator" />
        public string Creator
        {
            get { return this.GetValue(StringTable.GetTagName(-510361305)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets point or period of time associated with an event in a life cycle as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#date" />
        public string Date
        {
            get { return this.GetValue(StringTable.GetTagName(-510361290)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets an account of the document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#description" />
        public string Description
        {
            get { return this.GetValue(StringTable.GetTagName(-510361344)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets the file format as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#format" />
        public string Format
        {
            get { return this.GetValue(StringTable.GetTagName(-510361317)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets the language of the document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#language" />
        public string Language
        {
            get { return this.GetValue(StringTable.GetTagName(-510361365)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets entity responsible for making the document available as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#publisher" />
        public string Publisher
        {
            get { return this.GetValue(StringTable.GetTagName(-510361351)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets reference to a related document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#relation" />
        public string Relation
        {
            get { return this.GetValue(StringTable.GetTagName(-510361394)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets reference to a document from which the present document is derived as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#source" />
        public string Source
        {
            get { return this.GetValue(StringTable.GetTagName(-510361380)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets topic of the document content as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#subject" />
        public string Subject
        {
            get { return this.GetValue(StringTable.GetTagName(-510361428)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets name of the given document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#title" />
        public string Title
        {
            get { return this.GetValue(StringTable.GetTagName(-510361469)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets nature or genre of the document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#type" />
        public string Type
        {
            get { return this.GetValue(StringTable.GetTagName(-510361460)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets information about rights held in and over the document as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#rights" />
        public string Rights
        {
            get { return this.GetValue(StringTable.GetTagName(-510361442)).ToClass<string>(); }
        }

        /// <summary>
        /// Gets unambiguous reference to the document within a given context as a string value.
        /// </summary>
        /// <seealso href="http://dublincore.org/documents/usageguide/#identifier" />
        public string Identifier
        {
            get { return this.GetValue(StringTable.GetTagName(-510361490)).ToClass<string>(); }
        }

        #endregion

        #region Internal Methods

        internal string GetOuterXml()
        {
            return this.node.OuterXml;
        }

        internal override MetadataProperty CreateProperty(string name, PropertyValue value)
        {
            // A name not yet in the descriptor map is registered before the base creates the
            // property. The descriptor takes its type from the value, and once a name is
            // registered its descriptor is never replaced, so the first value's type stays.
            if (!this.GetDescriptorMap().ContainsKey(name))
            {
                this.GetDescriptorMap().Add(name, new PropertyDescriptor(name, value.Type, this.accessLevels));
            }

            // Known names skip registration and reuse their existing descriptor.
            return base.CreateProperty(name, value);
        }

        internal override IEnumerable<PropertyDescriptor> GetDescriptors()
        {
            // A fresh enumerator is built on every call. It is bound to this package before it is
            // returned, so each enumeration reflects the package's current state.
            DescriptorEnumerator enumerator = new DescriptorEnumerator(-2);
            enumerator.Package = this;
            return enumerator;
        }

        #endregion
    }
}
