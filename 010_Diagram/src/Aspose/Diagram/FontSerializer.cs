/*
 * Moves a Font's six fields between the font and a document form. OnLoad reads each field from the
 * sheet by name, passing the field's current value to eyo. WriteHeader writes the same six fields,
 * in the same order, through the list.
 */
using System;
namespace Aspose.Diagram
{
	internal sealed class FontSerializer : DocumentProcessorBase
	{
		private Font font;

		/// <summary>
		/// adtc() is called on font before the base constructor runs, so a null font throws
		/// NullReferenceException.
		/// </summary>
		public FontSerializer(Aspose.Diagram.Font font, DisposableBase2 owner) : base(font.adtc(), owner)
		{
			this.font = font;
		}

		protected override void OnLoad()
		{
			this.font.ID = this.GetSheet().eyo(StringTable.GetString2(-231419230), this.font.ID);
			this.font.Name = this.GetSheet().eyo(StringTable.GetString2(-231419173), this.font.Name);
			this.font.UnicodeRanges = this.GetSheet().eyo(StringTable.GetString2(-231446044), this.font.UnicodeRanges);
			this.font.CharSets = this.GetSheet().eyo(StringTable.GetString2(-231446032), this.font.CharSets);
			this.font.Panos = this.GetSheet().eyo(StringTable.GetString2(-231446060), this.font.Panos);
			this.font.Flags = this.GetSheet().eyo(StringTable.GetString2(-231412234), this.font.Flags);
		}

		protected override void WriteHeader()
		{
			this.GetList().snw(StringTable.GetString2(-231419230), this.font.ID);
			// A null or empty Name goes through the two-argument snx with an empty string, so null
			// and "" produce the same output. Any other name uses the three-argument overload with
			// null as the third argument.
			if (this.font.Name == null || this.font.Name.Length == 0)
			{
				this.GetList().snx(StringTable.GetString2(-231419173), string.Empty);
			}
			else
			{
				this.GetList().snx(StringTable.GetString2(-231419173), this.font.Name, null);
			}
			this.GetList().snw(StringTable.GetString2(-231446044), this.font.UnicodeRanges);
			this.GetList().snw(StringTable.GetString2(-231446032), this.font.CharSets);
			this.GetList().snw(StringTable.GetString2(-231446060), this.font.Panos);
			this.GetList().snw(StringTable.GetString2(-231412234), this.font.Flags);
		}
	}
}
