using GalnoRas.Editor.Formats;
using System;
using System.ComponentModel;
using System.Text;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Specifies the text edit options.
    /// </summary>
    public class TextEditOptions : IEditOptions
    {
        private TextDirection direction;
        private Encoding encoding = null;
        private bool recognizeLists;
        private TextLeadingSpacesOptions leadingSpaces;
        private TextTrailingSpacesOptions trailingSpaces;
        private bool enablePagination = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextEditOptions"/> class.
        /// </summary>
        public TextEditOptions()
        {
        }

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        /// <value>The encoding.</value>
        public Encoding Encoding { get => this.encoding; set => this.encoding = value; }

        /// <summary>
        /// Gets or sets a value indicating whether to recognize strings started with hyphen as bulleted list.
        /// </summary>
        /// <value><c>true</c> if strings started with hyphen are recognized as bulleted list; otherwise, <c>false</c>. Default is <c>false</c>.</value>
        public bool RecognizeLists { get => this.recognizeLists; set => this.recognizeLists = value; }


        /// <summary>
        /// Gets or sets the option that controls how leading spaces on a line are handled.
        /// </summary>
        public TextLeadingSpacesOptions LeadingSpaces { get => leadingSpaces; set => leadingSpaces = value; }

        /// <summary>
        /// Gets or sets the option that controls how trailing spaces on a line are handled.
        /// </summary>
        public TextTrailingSpacesOptions TrailingSpaces { get => trailingSpaces; set => trailingSpaces = value; }

        /// <summary>
        /// Gets or sets the option that controls adding pagination indicators to the output.
        /// </summary>
        public bool EnablePagination { get => enablePagination; set => enablePagination = value; }

        /// <summary>
        /// Gets or sets the direction in which document pages should be laid out.
        /// </summary>
        public TextDirection Direction
        {
            get { return direction; }
            set
            {
                if (!Enum.IsDefined(typeof(TextDirection), value))
                {
                    throw new InvalidEnumArgumentException(StringResolver.bsm(-1069049665), (int)value, value.GetType());
                }

                direction = value;
            }
        }
    }
}
