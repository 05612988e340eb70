/*
 * A plain mutable record for one spreadsheet cell: its name, text value, sheet, column and row
 * position, and width and height.
 */
namespace Galnoras.Assembly.Cells
{
    /// <summary>
    /// Each property reads and writes its backing field directly with no validation, so negative
    /// positions or sizes are stored as given.
    /// </summary>
    public class Cell : ICell
    {
        string name;
        string value;
        int sheetNumber;
        int column;
        int row;
        float width;
        float height;

        /// <summary>
        /// Leaves every field at its default: null strings and zero numbers.
        /// </summary>
        public Cell()
        {
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public int SheetNumber
        {
            get { return this.sheetNumber; }
            set { this.sheetNumber = value; }
        }

        public int Column
        {
            get { return this.column; }
            set { this.column = value; }
        }

        public int Row
        {
            get { return this.row; }
            set { this.row = value; }
        }

        public float Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public float Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
    }
}
