/*
 * Stores one spreadsheet comment's author, text, sheet number, row and column as named values in
 * the inherited package storage; internal setters write them, and the public read-only properties
 * convert them back to string or int.
 */
namespace GalnoRas.Metadata.Formats.Document
{
    public class SpreadsheetComment : Metadata.Common.CustomPackage
    {
        #region Public properties
		
        public string Author 
		{ 
		    get => GetValue(nameof(Author)).ToClass<string>();
		}
		
        /// <summary>
        /// The key comes from nameof(Author), so the getter and setter keep using the same key even
        /// if the property is renamed.
        /// </summary>
        internal void SetAuthor(string value)
		{
			SetValue(nameof(Author), (object)value);
		}
		
        public string Text 
		{ 
		    get => GetValue(nameof(Text)).ToClass<string>();
		}
		
        internal void SetText(string value)
		{
			SetValue(nameof(Text), (object)value);
		}
		
        public int SheetNumber 
		{ 
		    get => GetValue(nameof(SheetNumber)).ToStruct<int>(0);
		}
		
        internal void SetSheetNumber(int value)
		{
			SetValue(nameof(SheetNumber), (object)value);
		}
		
        public int Row 
		{ 
		    get => GetValue(nameof(Row)).ToStruct<int>(0);
		}
		
        internal void SetRow(int value)
		{
			SetValue(nameof(Row), (object)value);
		}
		
        public int Column 
		{ 
		    get => GetValue(nameof(Column)).ToStruct<int>(0);
		}
		
        internal void SetColumn(int value)
		{
			SetValue(nameof(Column), (object)value);
		}
		
        #endregion
    }
}
