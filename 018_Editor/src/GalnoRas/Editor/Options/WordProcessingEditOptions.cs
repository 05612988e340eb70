using GalnoRas.Editor.Formats;
using System;
using System.ComponentModel;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    ///     Provides options for loading, opening WordProcessing document and getting all
    ///     the nessesary information from doc, docx, doc template, docx template
    /// </summary>
    public class WordProcessingEditOptions : IEditOptions
    {
        private FontExtractionOptions fontExtraction;
        private string inputControlsClassName;
        private bool enablePagination;
        private bool enableLanguageInformation;
        private bool extractOnlyUsedFont;

        /// <summary>
        ///     Initializes a new instance of the <see cref="WordProcessingEditOptions" /> class.
        /// </summary>
        public WordProcessingEditOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingEditOptions"/> class.
        /// </summary>
        /// <param name="enablePagination">if set to <c>true</c> enables pagination.</param>
        public WordProcessingEditOptions(bool enablePagination)
        {
            this.EnablePagination = enablePagination;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable pagination].
        /// </summary>
        /// <value><c>true</c> if [enable pagination]; otherwise, <c>false</c>.</value>
        public bool EnablePagination
        {
            get { return enablePagination; }
            set { enablePagination = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable extraction of locale data].
        /// </summary>
        /// <value><c>true</c> if [enable language information]; otherwise, <c>false</c>.</value>
        public bool EnableLanguageInformation
        {
            get { return enableLanguageInformation; }
            set { enableLanguageInformation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [extract only used font].
        /// </summary>
        /// <value><c>true</c> if [extract only used font]; otherwise, <c>false</c>.</value>
        public bool ExtractOnlyUsedFont
        {
            get { return extractOnlyUsedFont; }
            set { extractOnlyUsedFont = value; }
        }

        /// <summary>
        ///     Gets or sets font extraction options
        /// </summary>
        /// <value>
        ///     The font extraction options
        /// </value>
        /// <exception cref="InvalidEnumArgumentException">Font Extraction Options is not valid</exception>
        public FontExtractionOptions FontExtraction
        {
            get { return fontExtraction; }
            set
            {
                if (!Enum.IsDefined(typeof(FontExtractionOptions), value))
                {
                    throw new InvalidEnumArgumentException(StringResolver.bsm(-1069049665), (int)value, value.GetType());
                }

                fontExtraction = value;
            }
        }

        /// <summary>
        /// Gets or sets the CLR-style name of the class that will be used for input controls.
        /// <para>Important!</para>
        /// <para>Using this property has sense only for WordProcessing documents, containing input controlsls, i.e. text forms, checkboxes, dropdown lists, radiobuttons</para>
        /// <para>Class, mentioned by the value, should have a special internal structure. The <see cref="IInputControlFormatter"/> interaface should be implemented.
        /// Also, there are some constructors that should be available. <seealso cref="DefaultInputControlFormatter"/></para>
        /// <para>Order of values, accepted by class constructors</para>
        /// <list type="table">
        /// <listheader>
        /// <term>ControlType</term>
        /// <term>Args</term>
        /// </listheader>
        /// <item>
        /// <term><seealso cref="WordProcessingInputControlType.Checkbox"/></term>
        /// <description>[0] option value -- (string); [1] is the control initially checked -- (bool); [2] control id -- (string)</description>
        /// </item>
        /// <item>
        /// <term><seealso cref="WordProcessingInputControlType.Combobox"/></term>
        /// <description>[0] option value -- (string[]); [1] correct option index -- (int); [2] control id -- (string)</description>
        /// </item>
        /// <item>
        /// <term><seealso cref="WordProcessingInputControlType.PlainTextbox"/></term>
        /// <description>[0] default field text -- (string); [1] control id -- (string)</description>
        /// </item>
        /// <item>
        /// <term><seealso cref="WordProcessingInputControlType.Radiobutton"/></term>
        /// <description>[0] radiogroup name -- (string); [1] radiobutton value -- (string); [2] whether the control is initially selected -- (bool); [3] control id -- (string)</description>
        /// </item>
        /// </list>
        /// .
        /// <para>Setting <seealso cref="InputControlsClassName"/> to null disables input controls formatting. Disabling may also be applied to certain controls only, returning null from corresponding Format___() method</para>
        /// </summary>
        /// <value>String presentation of the class name, that will be activated for the input controls authoring.</value>
        public string InputControlsClassName
        {
            get => inputControlsClassName;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    inputControlsClassName = null;
                    return;
                }

                var formatterError = CssIdentifierValidator.ValidateIdentifier(value, false);
                if (formatterError != null)
                {
                    throw new ArgumentException(formatterError.GetName(), StringResolver.bsm(-1069180382));
                }

                inputControlsClassName = value;
            }
        }
    }
}
