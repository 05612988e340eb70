using System;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Schemas.DublinCore
{
    /// <summary>
    /// XMP package for document
    /// </summary>
    public sealed partial class DublinCorePackage : XmpPackage
    {
        /// <summary>
        /// Sets or Adds the value to property.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public override void AddValue(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", ExceptionMessages.ParameterNameCannotBeNull);
            }
            // Keys are matched case-sensitively here; "Creator" falls through to the base
            // handling.
            switch (key)
            {
                case "creator":
                    // A creator given as a string is stored as an ordered array with one entry,
                    // the same shape SetAuthor produces.
                    XmpArray creators = new XmpArray(XmpArrayType.ORDERED, new[] {value});
                    SetValue(key, creators);
                    break;
                case "description":
                    this.SetDescription(key, value);
                    break;
                default:
                    base.AddValue(key, value);
                    break;
            }
        }


        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="title">The title.</param>
        public void SetTitle(string title)
        {
            // A string title is stored as plain text; the LangAlt overload keeps per-language
            // variants.
            this.SetXmpTypeValue("title", new XmpText(title));
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="title">The title.</param>
        public void SetTitle(LangAlt title)
        {
            this.SetValue("title", title);
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="desciption">The desciption.</param>
        public void SetDescription(string desciption)
        {
            // The description is wrapped in an alternative array with a single item, matching the
            // shape used for language variants.
            XmpArray description = new XmpArray(XmpArrayType.ALTERNATIVE);
            description.AddItem(desciption);
            this.SetValue("description", description);
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="desciption">The desciption.</param>
        public void SetDescription(LangAlt desciption)
        {
            this.SetValue("description", desciption);
        }

        /// <summary>
        /// Sets the subject.
        /// </summary>
        /// <param name="subject">The subject.</param>
        public void SetSubject(string subject)
        {
            // Subjects form an unordered array, so the order of items carries no meaning.
            XmpArray subjects = new XmpArray(XmpArrayType.UNORDERED);
            subjects.AddItem(subject);

            this.SetValue("subject", subjects);
        }

        /// <summary>
        /// Sets the subject.
        /// </summary>
        /// <param name="subject">The subject.</param>
        public void SetSubject(string[] subject)
        {
            if (subject == null)
            {
                throw new ArgumentNullException("subject");
            }
            // Every element of the array becomes one item of the unordered subject array.
            XmpArray subjects = new XmpArray(XmpArrayType.UNORDERED, subject);
            this.SetValue("subject", subjects);
        }

        /// <summary>
        /// Sets the author.
        /// </summary>
        /// <param name="author">The author name.</param>
        public void SetAuthor(string author)
        {
            // A single author is wrapped in an array so both overloads store "creator" as an
            // ordered array.
            SetAuthor(new[] {author});
        }

        /// <summary>
        /// Sets the author.
        /// </summary>
        /// <param name="author">The array of authors.</param>
        public void SetAuthor(string[] author)
        {
            // An ordered array keeps authors in the order they were given.
            XmpArray authors = new XmpArray(XmpArrayType.ORDERED, author);
            this.SetValue("creator", authors);

        }

        /// <summary>
        /// Sets the publisher.
        /// </summary>
        /// <param name="publisher">The publisher name.</param>
        public void SetPublisher(string publisher)
        {
            this.SetXmpTypeValue("publisher", new XmpText(publisher));
        }

        /// <summary>
        /// Sets the publisher.
        /// </summary>
        /// <param name="publisher">The array of publishers names.</param>
        public void SetPublisher(string[] publisher)
        {
            if (publisher == null)
            {
                throw new ArgumentNullException("publisher");
            }

            // Publishers keep their given order; an empty input array yields an empty ordered
            // array.
            XmpArray publishers = new XmpArray(XmpArrayType.ORDERED);
            foreach (string p in publisher)
            {
                publishers.AddItem(p);
            }

            this.SetValue("publisher", publishers);
        }
    }
}
