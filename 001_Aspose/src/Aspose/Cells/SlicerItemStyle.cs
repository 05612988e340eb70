/*
 * Keeps one style for a table style element, either as a direct Style object or as an index into
 * the workbook's cell style collection; when the object is set, it takes priority over the index.
 * SetStyle and CopyStyleFrom set both and register the style, while ApplyStyle sets only the
 * object. GetEffectiveStyle returns a new copy, whereas ResolveStyle returns the stored or
 * registered style itself.
 */
namespace Aspose.Cells
{
    internal sealed class SlicerItemStyle
    {
        private TableStyleElement2 element;
        [FieldFlag] private ItemCollection collection;
        internal int styleIndex = -1;

        internal Style style = null;

        internal SlicerItemStyle(ItemCollection collection, TableStyleElement2 element)
        {
            this.collection = collection;
            this.element = element;
        }

        internal void CopyStyleFrom(SlicerItemStyle source)
        {
            style =
                new Style(collection.GetOwner().GetWorkbook().GetWorksheets());
            style.CopyFrom(source.ResolveStyle(), (CopyOptions) null);
            // The index points at the newly registered copy, so later changes to source do not
            // reach it.
            styleIndex = GetWorksheets().GetCellStyles().AddStyle(style);
        }

        private WorksheetCollection GetWorksheets()
        {
            return collection.GetOwner().GetWorkbook()
                .GetWorksheets();
        }

        public void SetStyle(Style value)
        {
            style = value;
            styleIndex = GetWorksheets().GetCellStyles().AddStyle(value);
        }

        public Style GetEffectiveStyle()
        {
            var result =
                new Style(GetWorksheets());
            if (style != null)
            {
                result.CopyFrom(style, (CopyOptions) null);
                return result;
            }

            // When neither the object nor an index is set, this returns null, because style is
            // null here.
            if (styleIndex == -1) return style;
            result.CopyFrom(GetWorksheets().GetCellStyles()[styleIndex]
                , (CopyOptions) null);
            return result;
        }

        internal Style ResolveStyle()
        {
            if (style == null)
            {
                if (styleIndex == -1) return null;
                return GetWorksheets().GetCellStyles()[styleIndex];
            }

            return style;
        }

        internal void ApplyStyle(Style value)
        {
            style = value;
        }

        internal TableStyleElement2 GetOwner()
        {
            return element;
        }
    }
}
