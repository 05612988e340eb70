using System;
using System.Drawing;
using Galnoras.Common;

namespace Galnoras.Assembly.Slides
{
    /// <summary>
    /// Represents a special Galnoras.Assembly tool, designed to work with Presentation template documents. Supports manipulating fields.
    /// </summary>
    public sealed class SlidesTemplateEditor : TemplateEditor, ISlidesTemplateEditor
    {
        /// <summary>
        /// Creates an instance of SlidesTemplateEditor for a Presentation template.
        /// </summary>
		/// <param name="filePath">Template data source path.</param>
        public SlidesTemplateEditor(string filePath)
            : base(filePath)
        {

        }

        /// <summary>
        /// Used to check if TemplateEditor supports Presentation format. If current format is not supported it will return False.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                // Both conditions must hold; a Slides document that is not allowed still reports
                // false.
                return isAllowedType && this.Type == DocumentType.Slides;
            }
        }

        /// <summary>
        /// Returns a template document size. Provides width and height in points.
        /// </summary>
        public Size SlideSize
        {
            get
            {
                var array = GetPages();
                // With no pages this gives Size.Empty, that is 0 x 0, rather than throwing.
                if (array.Length <= 0) return Size.Empty;

                // Only the first page's size is reported, so every slide is taken to share that
                // size.
                var sizeF = array[0];
                // Truncate drops the fraction toward zero, for example 720.75 x 540.5 points
                // becomes 720 x 540.
                return Size.Truncate(sizeF);
            }
        }


	    /// <summary>
        /// Gets a slide field by field name.
        /// </summary>
        /// <param name="fieldName">Slide field name.</param>
        /// <returns>The slide field.</returns>
        public SlideFieldBase GetField(string fieldName)
        {
            var field = base.GetField<SlideFieldBase>(fieldName);
            // The stored Rect is replaced with the FromRelative result against SlideSize, which
            // reads the pages again on every call.
            field.Rect = FromRelative(field.Rect, SlideSize);
			return field;
        }

		/// <summary>
		/// Adds a TextField to the Presentation document and saves the changes.
		/// </summary>
		/// <param name="field">Field object to save in the document.</param>
		/// <returns>Success result.</returns>
		public bool AddTextField(TextField field)
		{
			// TextField derives from SlideFieldBase, so this goes through AddField(SlideFieldBase)
			// and gets the same null and slide number checks.
			return this.AddField(field);
		}

        /// <summary>
        /// Adds a slide field to the Presentation template document.
        /// </summary>
        /// <param name="field">Slide field.</param>
        /// <returns>True if the field is added, otherwise false.</returns>
        public bool AddField(SlideFieldBase field)
        {
            if (field == null)
                throw new ArgumentNullException("field", "Field cannot be null");

            // Slide numbers count from 1, and only zero is rejected here; other values are passed
            // on unchanged.
            if (field.SlideNumber == 0)
                throw new ArgumentOutOfRangeException("field.SlideNumber", "SlideNumber cannot be set to zero. Use 1...n");

        	return base.AddField(field);
		}

        /// <summary>
        /// Removes the field from the Presentation document.
        /// </summary>
        /// <param name="field">Slide field to remove.</param>
        /// <returns>True if the field is found and removed, otherwise false.</returns>
        public bool RemoveField(SlideFieldBase field)
        {
            if (field == null)
                throw new ArgumentNullException("field", "Field cannot be null");

            return base.RemoveField(field);
        }

        internal override void SetAllowedType(bool allowed)
        {
            base.SetAllowedType(allowed);
        }
    }
}
