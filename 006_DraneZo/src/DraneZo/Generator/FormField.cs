using System;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represent form in the document
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class FormField : Paragraph
    {
        private FormFieldType mFormFieldType;
        private string[] mChoiceOptions;
        private int[] mChoiceSelections;
        private int mTopIndex;
        private string mFieldName;
        private string mFieldValue;
        internal bool mNeedsFindWidth;
        private bool mCheckBoxIsChecked;        
        private bool mIsSizePropertiesSetted;        
        private bool mTextIsMultiLine;
        private bool mTextIsPassword;
        private bool mIsBordered;
        private int mRadioButtonCheckedIndex;
        private bool mIsReadOnly;
        internal int mRadioButtonInitialIndex;
        private bool mIsMultiSelect;
        private Text mText;
        private Segment mSegment;
        private Paths.DefaultFontStyle mFontStyle;
        /// <summary>
        /// Defaults until overridden: 100 by 30, Helvetica 14, black text, border and button, white
        /// background, at most 500 characters.
        /// </summary>
        private float mFormWidth = 100F;
        private float mFormHeight = 30F;
        private string mTextFontName = @"Helvetica";
        private System.Drawing.Color mTextColor = System.Drawing.Color.Black;
        private System.Drawing.Color mBackgroundColor = System.Drawing.Color.White;
        private System.Drawing.Color mBorderColor = System.Drawing.Color.Black;
        private System.Drawing.Color mButtonColor = System.Drawing.Color.Black;
        private float mTextFontSize = 14F;
        private int mTextMaxLength = 500;
        private RadioButtons radioButtons = new RadioButtons();
        private bool mIsComboIsEditable = true;
        /// <summary>
        /// Starts empty and is not changed in this class.
        /// </summary>
        internal string mFieldValueOld = String.Empty;
        private ValidatorCollection mValidators = new ValidatorCollection();
        public FormField()
        {
        }

        /// <summary>
        /// Gets or sets form field type
        /// </summary>
        public FormFieldType FormFieldType
        {
            get { return this.mFormFieldType; }
            set
            {
                mFormFieldType = value;
                // CheckBox and the enum's default value both switch the font to ZapfDingbats and
                // overwrite any font chosen earlier, so set TextFontName after FormFieldType.
                // Changing to another type afterwards does not restore Helvetica. A new field
                // keeps Helvetica until this setter runs.
                if (value == FormFieldType.CheckBox || value == default(FormFieldType))
                {
                    TextFontName = @"ZapfDingbats";
                }
            }
        }        
        /// <summary>
        /// Gets a value specifying whether combobox field is editable
        /// </summary>
        public bool ComboIsEditable
        {
            get { return mIsComboIsEditable; }
            set
            {
                mIsComboIsEditable = value;
            }
        }

        /// <summary>
        /// Gets or sets a string array specifing the options available for ComboBox or ListBox fields.
        /// </summary>
        public string[] ChoiceOptions
        {
            get { return this.mChoiceOptions; }
            set
            {
                this.mChoiceOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets an int array specifing the index number of the options selected in the field.
        /// </summary>
        public int[] ChoiceSelections
        {
            get { return this.mChoiceSelections; }
            set
            {
                this.mChoiceSelections = value;
            }
        }

        /// <summary>
        /// Gets or sets an zero-based int that specifies the index of top item in a listbox.
        /// </summary>
        public int TopIndex
        {
            get { return this.mTopIndex; }
            set
            {
                // Negative indexes are ignored silently and the previous index is kept.
                if (value >= 0)
                    this.mTopIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        public string FieldName
        {
            get { return this.mFieldName; }
            set
            {
                this.mFieldName = value;
            }
        }

        /// <summary>
        /// Gets or sets the field value.
        /// </summary>
        public string FieldValue
        {
            get
            {
                // For a field of the default type with no value set, the value reads as the
                // checked radio index as text; for example, index 2 gives "2".
                if (this.FormFieldType == default(FormFieldType) && mFieldValue == null)
                    return RadioButtonCheckedIndex.ToString();
                return mFieldValue;
            }
            set
            {
                mFieldValue = value;
            }
        }

        /// <summary>
        /// Gets or sets form width.
        /// </summary>
        public float FormWidth
        {
            get { return this.mFormWidth; }
            set
            {
                // Width marks the size as user-set and also flags that the width must be measured
                // again. Height sets only the user-size flag.
                this.mFormWidth = value;
                this.mIsSizePropertiesSetted = true;
                this.mNeedsFindWidth = true;
            }
        }

        /// <summary>
        /// Gets or sets form height.
        /// </summary>       
        public float FormHeight
        {
            get { return this.mFormHeight; }
            set
            {
                this.mFormHeight = value;
                this.mIsSizePropertiesSetted = true;
            }
        }

        /// <summary>
        /// Gets or sets a Boolean that determines if the checkbox is checked or not
        /// </summary>
        public bool CheckBoxIsChecked
        {
            get { return this.mCheckBoxIsChecked; }
            set
            {
                this.mCheckBoxIsChecked = value;
            }
        }

        /// <summary>
        /// Gets or sets a name of font for form field
        /// </summary>
        public string TextFontName
        {
            get { return this.mTextFontName; }
            set
            {
                this.mTextFontName = value;
            }
        }

        /// <summary>
        /// Gets or sets the font color for form field
        /// </summary>
        public System.Drawing.Color TextColor
        {
            get { return this.mTextColor; }
            set
            {
                this.mTextColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color of the form field.
        /// </summary>
        public System.Drawing.Color BackgroundColor
        {
            get { return this.mBackgroundColor; }
            set
            {
                this.mBackgroundColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the border color of the form field.
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            get { return this.mBorderColor; }
            set { this.mBorderColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the buttons in the forms
        /// </summary>
        public System.Drawing.Color ButtonColor
        {
            get { return this.mButtonColor; }
            set
            {
                this.mButtonColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size of the form field
        /// </summary>
        public float TextFontSize
        {
            get { return this.mTextFontSize; }
            set
            {
                this.mTextFontSize = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this field can contain more than one line of text.
        /// This is a property is applicable only to TextBox.
        /// </summary>
        public bool TextIsMultiLine
        {
            get { return this.mTextIsMultiLine; }
            set
            {
                this.mTextIsMultiLine = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this field is used for entering password.
        /// This is a property is applicable only to TextBox.
        /// </summary>
        public bool TextIsPassword
        {
            get { return this.mTextIsPassword; }
            set
            {
                this.mTextIsPassword = value;
            }
        }

        /// <summary>
        /// Gets the maximum allowable text length, in characters, in this TextBox.
        /// </summary>
        public int TextMaxLength
        {
            get { return this.mTextMaxLength; }
            set
            {
                this.mTextMaxLength = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether form field is bordered
        /// </summary>
        public bool IsBordered
        {
            get { return this.mIsBordered; }
            set{this.mIsBordered = value;  }
        }
        
        /// <summary>
        /// Gets RadioButton collection of the RadioButton FormField.
        /// </summary>
        public RadioButtons RadioButtons
        {
            get { return this.radioButtons; }
            set { this.radioButtons = value; }
        }

        /// <summary>
        /// Gets or sets a zero-based int that specifies the index of the checked radiobutton item.
        /// </summary>
        public int RadioButtonCheckedIndex
        {
            get { return this.mRadioButtonCheckedIndex; }
            set { this.mRadioButtonCheckedIndex = value; }
        }

        /// <summary>
        /// Gets or sets a Boolean that determines if the field is read-only or not.
        /// Read-only form field prevents values from being changed in Adobe Reader.
        /// </summary>
        public bool IsReadOnly
        {
            get { return this.mIsReadOnly; }
            set { this.mIsReadOnly = value; }
        }

        /// <summary>
        /// Gets or sets if MultiSelect field
        /// </summary>
        public bool IsMultiSelect
        {
            get { return this.mIsMultiSelect; }
            set { this.mIsMultiSelect = value; }
        }
        internal bool HasUserSizeProperties()
        {
            return this.mIsSizePropertiesSetted; 
        }
        internal Text GetFormFieldText()
        {
            return this.mText;
        }
        internal void SetFormFieldText(Text text)
        {
            this.mText = text;
        }
        internal Segment GetFormFieldSegment()
        {
            return this.mSegment;
        }
        internal void SetFormFieldSegment(Segment value)
        {
            this.mSegment = value;
        }
        /// <summary>
        /// Gets or sets information about validators
        /// </summary>
        public ValidatorCollection Validators
        {
            get { return this.mValidators; }
            set { this.mValidators = value; }
        }
        internal Paths.DefaultFontStyle GetFormFieldFontStyle()
        {
           return this.mFontStyle;
        }
        internal void SetFormFieldFontStyle(Paths.DefaultFontStyle value)
        {
            this.mFontStyle = value;
        }

        /// <summary>
        /// Creates a completely independent copy of current paragraph for subsequent independent updates
        /// </summary>
        /// <returns>The new instance of current BasicParagraph class</returns>
        public override object CompleteClone()
        {
            // A complete clone is the same as Clone here.
            return this.Clone();
        }

        /// <summary>
        /// Creates a deep copy of current form field
        /// </summary>
        public virtual object Clone()
        {
            // CopyTo runs first and copies the inherited paragraph settings. The fields below are
            // then copied over the new field's defaults.
            FormField clone = new FormField();
            this.CopyTo(clone);

            // Colours are rebuilt from R, G and B only, so alpha becomes 255 and any named colour
            // turns into plain ARGB. For example, ARGB (128,255,0,0) copies as (255,255,0,0). An
            // empty colour is skipped, and the copy keeps its default colour, not Empty.
            if (!this.mBorderColor.IsEmpty)
            {
                clone.mBorderColor = System.Drawing.Color.FromArgb(this.mBorderColor.R, this.mBorderColor.G, this.mBorderColor.B);
            }

            if (!this.mBackgroundColor.IsEmpty)
            {
                clone.mBackgroundColor = System.Drawing.Color.FromArgb(this.mBackgroundColor.R, this.mBackgroundColor.G, this.mBackgroundColor.B);
            }
            if (!this.mButtonColor.IsEmpty)
            {
                clone.mButtonColor = System.Drawing.Color.FromArgb(this.mButtonColor.R, this.mButtonColor.G, this.mButtonColor.B);
            }
            if (!this.mTextColor.IsEmpty)
            {
                clone.mTextColor = System.Drawing.Color.FromArgb(this.mTextColor.R, this.mTextColor.G, this.mTextColor.B);
            }
            clone.mCheckBoxIsChecked = this.mCheckBoxIsChecked;
            // Option and selection arrays are copied element by element, so editing the copy's
            // arrays leaves the original unchanged. A null or zero-length array leaves the copy's
            // array null.
            if (this.mChoiceOptions != null && this.mChoiceOptions.Length > 0)
            {
                clone.mChoiceOptions = new string[this.mChoiceOptions.Length];
                int i = 0;
                foreach (string option in this.mChoiceOptions)
                {
                    clone.mChoiceOptions[i++] = option;
                }
            }
            if (this.mChoiceSelections != null && this.mChoiceSelections.Length > 0)
            {
                clone.mChoiceSelections = new int[this.mChoiceSelections.Length];
                int i = 0;
                foreach (int selection in this.mChoiceSelections)
                {
                    clone.mChoiceSelections[i++] = selection;
                }
            }

            clone.mIsComboIsEditable = this.mIsComboIsEditable;
            clone.mFieldName = mFieldName;
            // Goes through the FieldValue getter. For a default-type field with no value, the copy
            // stores the radio index text as a fixed value that no longer follows
            // RadioButtonCheckedIndex.
            clone.FieldValue = FieldValue;
            clone.mRadioButtonInitialIndex = mRadioButtonInitialIndex;
            clone.mFormHeight = mFormHeight;
            clone.mFormWidth = mFormWidth;
            clone.mIsSizePropertiesSetted = mIsSizePropertiesSetted;
            clone.mNeedsFindWidth = mNeedsFindWidth;
            clone.mIsBordered = mIsBordered;
            clone.mFormFieldType = mFormFieldType;
            clone.mTopIndex = mTopIndex;
            // Copies the width held by the base paragraph.
            clone.SetWidth(this.GetWidth());
            clone.mTextFontName = mTextFontName;
            clone.mTextFontSize = mTextFontSize;
            clone.mTextIsMultiLine = mTextIsMultiLine;
            clone.mTextIsPassword = mTextIsPassword;
            clone.mTextMaxLength = mTextMaxLength;

            // Each radio button is cloned into the copy's own collection, which starts empty, so
            // the copy's buttons are independent of the original's.
            foreach (RadioButton radioButton in radioButtons)
            {
                clone.radioButtons.Add((RadioButton)radioButton.Clone());
            }

            clone.mRadioButtonCheckedIndex = mRadioButtonCheckedIndex;
            clone.mIsReadOnly = mIsReadOnly;
            clone.mIsMultiSelect = mIsMultiSelect;
            return clone;
        }
    }
}
