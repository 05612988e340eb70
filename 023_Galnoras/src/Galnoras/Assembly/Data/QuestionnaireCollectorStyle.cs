using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Represents collector style.
    /// </summary>
    [DataContract(Name = "collectorStyle")]
    public class QuestionnaireCollectorStyle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionnaireCollectorStyle"/> class.
        /// </summary>
        public QuestionnaireCollectorStyle()
        {
            // Every font starts non-null so GetCssStyle can be called on each one without checks.
            // DataContractSerializer does not run this constructor, so fonts missing from incoming
            // data contract payloads stay null.
            BaseFont = new QuestionnaireCollectorStyleFont();
            Title = new QuestionnaireCollectorStyleFont();
            Question = new QuestionnaireCollectorStyleFont();
        }

        /// <summary>
        /// Gets or sets the collector identifier.
        /// </summary>
        /// <value>
        /// The collector identifier.
        /// </value>
        [DataMember(Name = "collectorId")]
        [XmlElement("collectorId")]
        public string CollectorId { get; set; }

        /// <summary>
        /// Gets or sets the title font.
        /// </summary>
        /// <value>
        /// The title font.
        /// </value>
        [DataMember(Name = "title")]
        [XmlElement("title")]
        public QuestionnaireCollectorStyleFont Title { get; set; }

        /// <summary>
        /// Gets or sets the question title font.
        /// </summary>
        /// <value>
        /// The question title font.
        /// </value>
        [DataMember(Name = "questionTitle")]
        [XmlElement("questionTitle")]
        public QuestionnaireCollectorStyleFont Question { get; set; }

        /// <summary>
        /// Gets or sets the base font.
        /// </summary>
        /// <value>
        /// The base font.
        /// </value>
        [DataMember(Name = "baseFont")]
        [XmlElement("baseFont")]
        public QuestionnaireCollectorStyleFont BaseFont { get; set; }
    }

    /// <summary>
    /// Represents collector style font.
    /// </summary>
    [DataContract]
    public class QuestionnaireCollectorStyleFont
    {
        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>
        /// The font family.
        /// </value>
        [DataMember(Name = "fontFamily")]
        [XmlElement("fontFamily")]
        public string FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>
        /// The size of the font.
        /// </value>
        [DataMember(Name = "fontSize")]
        [XmlElement("fontSize")]
        public int? FontSize { get; set; }

        /// <summary>
        /// Gets or sets the font color.
        /// </summary>
        /// <value>
        /// The font color.
        /// </value>
        [DataMember(Name = "color")]
        [XmlElement("color")]
        public string FontColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [font is bold].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [font is bold]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "isBold")]
        [XmlElement("isBold")]
        public bool IsFontBold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [font is italic].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [font is italic]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "isItalic")]
        [XmlElement("isItalic")]
        public bool IsFontItalic { get; set; }

        /// <summary>
        /// Gets the CSS style.
        /// </summary>
        /// <param name="targetElementSelector">The target element selector.</param>
        /// <returns>CSS style.</returns>
        public string GetCssStyle(string targetElementSelector)
        {
            // Declarations are built in a fixed order: family, color, size, weight, style. Each
            // one carries its own trailing semicolon, so no separator is added between them.
            var styleProps = string.Empty;

            if (!string.IsNullOrEmpty(this.FontFamily))
            {
                // This assigns rather than appends because it runs first; if it moves later it
                // must append.
                styleProps = string.Format("font-family: {0};", this.FontFamily);
            }

            if (!string.IsNullOrEmpty(this.FontColor))
            {
                // Every '#' is stripped and one is put back, so "#1a2b3c" and "1a2b3c" both give
                // "color: #1a2b3c;".
                styleProps += string.Format("color: #{0};", this.FontColor.Replace("#", string.Empty));
            }

            if (this.FontSize != null)
            {
                // Any non-null size is written, including 0 as "font-size: 0px;".
                styleProps += string.Format("font-size: {0}px;", this.FontSize);
            }

            if (this.IsFontBold)
            {
                styleProps += string.Format("font-weight: bold;");
            }

            if (this.IsFontItalic)
            {
                styleProps += string.Format("font-style: italic;");
            }

            // Doubled braces emit literal braces. The rule targets the element and all its
            // descendants. Selector ".q" with only bold set gives ".q, .q * {font-weight: bold;}".
            // With no properties set the block is empty: ".q, .q * {}".
            return string.Format("{0}, {0} * {{{1}}}", targetElementSelector, styleProps);
        }
    }
}
