using System;
using Galnoras.Assembly.Data;
using Galnoras.Common;

namespace Galnoras.Assembly.Cells
{
    /// <summary>
    /// Editor for spreadsheet templates. It is sealed and builds on the shared TemplateEditor.
    /// </summary>
    public sealed class CellsTemplateEditor : TemplateEditor, ICellsTemplateEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellsTemplateEditor"/> class.
        /// </summary>
        /// <param name="filePath">The template file path.</param>

        public CellsTemplateEditor(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// Indicates Is the CellEditor actual for this template
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                // Both conditions must hold, so an allowed file of any other document type reports
                // false.
                return isAllowedType && this.Type == DocumentType.Cells;
            }
        }

        /// <summary>
        /// Gets a field defined by the field name.
        /// </summary>
        /// <param name="fieldName">The field name.</param>
        /// <returns>Returns the field defined by the field name.</returns>
        public CellFieldBase GetField(string fieldName)
        {
            return base.GetField<CellFieldBase>(fieldName);
        }

        /// <summary>
        /// Gets the Cells in current template
        /// </summary>
        public Cell[] GetCells()
        {
            var cells = previewInformation.Cells;
            // A map from the preview cell type to Cell must be configured before this call, or
            // AutoMapper throws. The result is a new array on each call.
            return AutoMapper.Mapper.Map<Cell[]>(cells);
        }

        /// <summary>
        /// Gets the Sheets in current template
        /// </summary>
        public System.Drawing.SizeF[] GetSheets()
        {
            // Returns the preview's own array rather than a copy, so changing an entry changes the
            // editor's data.
            return previewInformation.Pages;
        }

        /// <summary>
        /// Adds a field in the template.
        /// </summary>
        /// <param name="field">The Text Field.</param>
        public bool AddTextField(TextField field)
        {
            return AddField(field);
        }

        /// <summary>
        /// Adds a field in the template.
        /// </summary>
        /// <param name="field">The Cell Field field.</param>
        public bool AddField(CellFieldBase field)
        {
            // Rejects null before the template is touched.
            if (field == null)
            {
                throw new ArgumentNullException(StringResolver.DecodeString(-573984609), StringResolver.DecodeString(-573984542));
            }

            // The result of the base call is passed through unchanged.
            return AddField<CellFieldBase>(field);
        }

        /// <summary>
        /// Removes a field from the template.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns>
        /// 	<c>true</c> if the document is changed; otherwise, <c>false</c>
        /// </returns>
        public bool RemoveField(CellFieldBase field)
        {
            // Same null rule as AddField, with the same second argument as there.
            if (field == null)
            {
                throw new ArgumentNullException(StringResolver.DecodeString(-573984576), StringResolver.DecodeString(-573984542));
            }

            return RemoveField<CellFieldBase>(field);
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        /// <param name="holdChanges">if set to <c>true</c> holds the changes.</param>
        internal override void ApplyFieldChange(bool holdChanges)
        {
            // Only calls the base, so the behaviour is the base's.
            base.ApplyFieldChange(holdChanges);
        }
    }
}
