using System;
using System.Globalization;

namespace DraneZo.Forms
{
    /// <summary>
    /// Implements a date field in forms
    /// </summary>
    public class DateField : TextBoxField
    {
        /// <summary>
        /// This default format is in place before any constructor body runs.
        /// </summary>
        private string _dateFormat = StringTable5.Lookup(-844303463);

        /// <summary>
        /// <see cref="P:DraneZo.Forms.DateField.Value" /> has value = DateTime.Today by default
        /// </summary>
        public DateField()
        {
            // Today's date is seeded in the format that applies at construction. Changing
            // DateFormat later does not reformat the stored text.
            DateTime today = DateTime.Today;
            var value = today.ToString(DateFormat);
            base.Value = value;
        }

        public DateField(Document doc) : base(doc)
        {
            // Unlike the other constructors, this one does not seed today's date.
            HandlerDocument = doc;
            InitializeForDocument(doc);
        }

        /// <summary>
        /// <see cref="P:DraneZo.Forms.DateField.Value" /> has value = DateTime.Today by default
        /// </summary>
        public DateField(Page page, Rectangle rect) : base(page, rect)
        {
            DateTime today = DateTime.Today;
            var value = today.ToString(DateFormat);
            base.Value = value;
        }

        /// <summary>
        /// <see cref="P:DraneZo.Forms.DateField.Value" /> has value = DateTime.Today by default
        /// </summary>
        public DateField(Document doc, Rectangle rect) : base(doc, rect)
        {
            DateTime today = DateTime.Today;
            var value = today.ToString(DateFormat);
            base.Value = value;
        }

        /// <summary>
        /// DateTime value of the field
        /// </summary>
        public DateTime Value
        {
            // Parses using DateFormat first, then the current culture's general rules. Text neither
            // can read throws FormatException.
            get => DateTime.TryParseExact(base.Value, _dateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out var parsed)
                ? parsed
                : DateTime.Parse(base.Value);
            set => base.Value = value.ToString(_dateFormat);
        }

        /// <summary>
        /// Date format of the date.
        /// See <see cref="M:System.DateTime.ToString(System.String)" />
        /// </summary>
        public string DateFormat
        {
            get => _dateFormat;
            set => _dateFormat = value;
        }

        public void Init(Page page)
        {
            // Requires a non-empty PartialName and a non-null page. The script key is built from
            // PartialName.
            if (string.IsNullOrEmpty(PartialName))
            {
                throw new EmptyValueException(StringTable5.Lookup(-844303448));
            }

            if (page is null)
            {
                throw new NullReferenceException(StringTable5.Lookup(-844167775));
            }

            page.Document.JavaScript.Keys.Add(PartialName + StringTable5.Lookup(-844301201));
            page.Document.JavaScript[PartialName + StringTable5.Lookup(-844301201)] = StringTable5.Lookup(-844301187);
            var actions = Actions;
            var array = new string[7];
            array[0] = StringTable5.Lookup(-844296958);
            array[1] = PartialName;
            array[2] = StringTable5.Lookup(-844296931);
            var array2 = array;
            var x = 3;
            // The page number comes from GetPage(), the field's own page, not from the page
            // argument.
            var number = GetPage().Number;
            array2[x] = number.ToString();
            array[4] = StringTable5.Lookup(-844296931);
            array[5] = _dateFormat.Replace(StringTable5.Lookup(-844938600), StringTable5.Lookup(-844740024));
            array[6] = StringTable5.Lookup(-844296926);
            actions.OnPressMouseBtn = new DraneZo.Annotations.JavascriptAction(string.Concat(array));
        }

        /// <summary>
        /// new only hides the base AddImage. A call through a base-typed reference still reaches
        /// the base method.
        /// </summary>
        public new void AddImage(Image image) => throw new InvalidOperationException();
    }
}
