/// <summary>
/// Writes one character-format row as an XML element through XmlStreamWriter. WriteCharacter opens
/// the element and writes the IX and Del attributes. Unless the row is marked deleted, it then
/// calls every per-property writer in a fixed order before closing the element, so the order of
/// child elements follows that call list. The per-property methods only emit child elements and
/// depend on WriteCharacter having opened the parent.
/// </summary>
internal sealed class CharacterWriter2 {
    private Aspose.Diagram.Char character;
    private XmlStreamWriter writer;

    internal CharacterWriter2(Aspose.Diagram.Char source, XmlStreamWriter target) {
        character = source;
        writer = target;
    }

    internal void WriteCharacter() {
        writer.StartElement(StringTable.GetString2(-231419251));
        
        // An IX of int.MinValue is replaced by 0 on the source object itself, so the row keeps
        // index 0 after it has been written.
        if (character.IX == int.MinValue) {
            character.IX = 0;
        }
        
        writer.WriteAttribute(StringTable.GetString2(-231419198), character.IX);
        writer.WriteAttribute(StringTable.GetString2(-231419205), character.Del);

        // A deleted row carries only its attributes, and no property children are written for it.
        if (character.Del == Aspose.Diagram.BOOL.True) {
            writer.EndEmptyOrFullElement();
            return;
        }

        WriteFont();
        WriteColor();
        WriteStyle();
        WriteCase();
        WritePosition();
        WriteFontScale();
        WriteSize();
        WriteDoubleUnderline();
        WriteOverline();
        WriteStrikethrough();
        WriteHighlight();
        WritePerpendicular();
        WriteDoubleStrikethrough();
        WriteRtlText();
        WriteUseVertical();
        WriteLetterspace();
        WriteColorTrans();
        WriteAsianFontName();
        WriteComplexScriptFontName();
        WriteLocalizeFont();
        WriteComplexScriptSize();
        WriteLanguage();
        writer.EndEmptyOrFullElement();
    }

    internal void WriteFont() {
        // When Font is 3, Color has a formula, FontName is empty and LangID is 1033, a fixed font
        // string is written in place of the stored name.
        if (character.Font.Value == 3 && !character.Color.Ufe.IsEmpty() && character.FontName.Value.Length == 0 && character.LangID.Value == 1033) {
            writer.WriteStringElement(StringTable.GetString2(-231422044), StringTable.GetString2(-231460713));
            return;
        }

        // A font formula is written together with the font name as its value; otherwise only the
        // name is written as plain text.
        if (!character.Font.Ufe.IsEmpty()) {
            writer.WriteFormulaStringElement(StringTable.GetString2(-231422044), character.Font.Ufe, character.FontName.Value);
            return;
        }

        writer.WriteStringElement(StringTable.GetString2(-231422044), character.FontName.Value);
    }

    internal void WriteStyle() {
        // Style is cast to int before it is written alongside its formula.
        writer.WriteFormulaElement(StringTable.GetString2(-231422351), character.Style.Ufe, (int)character.Style.Value);
    }

    internal void WriteColor() {
        writer.WriteColorValueElement(StringTable.GetString2(-231422051), character.Color);
    }

    internal void WriteCase() {
        writer.WriteFormulaElement(StringTable.GetString2(-231422427), character.Case.Ufe, (int)character.Case.Value);
    }

    internal void WritePosition() {
        writer.WriteFormulaElement(StringTable.GetString2(-231422434), character.Pos.Ufe, (int)character.Pos.Value);
    }

    internal void WriteFontScale() {
        // Scale, size, letterspace and the other double properties go through
        // WriteDoubleValueElement, which receives the whole cell rather than just its number.
        writer.WriteDoubleValueElement(StringTable.GetString2(-231422220), character.FontScale);
    }

    internal void WriteSize() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231422334), character.Size);
    }

    internal void WriteDoubleUnderline() {
        writer.WriteBoolValueElement(StringTable.GetString2(-231422597), character.DblUnderline);
    }

    internal void WriteOverline() {
        writer.WriteBoolValueElement(StringTable.GetString2(-231422668), character.Overline);
    }

    internal void WriteStrikethrough() {
        writer.WriteBoolValueElement(StringTable.GetString2(-231422495), character.Strikethru);
    }

    internal void WriteHighlight() {
        // Highlight is written only when it is true, so a false value leaves the element out
        // instead of writing it as false.
        if (character.Highlight.Value == Aspose.Diagram.BOOL.True) {
            writer.WriteBoolValueElement(StringTable.GetString2(-231422556), character.Highlight);
        }
    }

    internal void WritePerpendicular() {
        writer.WriteBoolValueElement(StringTable.GetString2(-231422868), character.Perpendicular);
    }

    internal void WriteDoubleStrikethrough() {
        writer.WriteBoolValueElement(StringTable.GetString2(-231422912), character.DoubleStrikethrough);
    }

    internal void WriteRtlText() {
        // As with highlight, right-to-left text is emitted only when it is true.
        if (character.RTLText.Value == Aspose.Diagram.BOOL.True) {
            writer.WriteBoolValueElement(StringTable.GetString2(-231422738), character.RTLText);
        }
    }

    internal void WriteUseVertical() {
        // Vertical text is emitted only when it is true.
        if (character.UseVertical.Value == Aspose.Diagram.BOOL.True) {
            writer.WriteBoolValueElement(StringTable.GetString2(-231422760), character.UseVertical);
        }
    }

    internal void WriteLetterspace() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231422818), character.Letterspace);
    }

    internal void WriteColorTrans() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231423140), character.ColorTrans);
    }

    internal void WriteAsianFontName() {
        writer.WriteStrValueElement(StringTable.GetString2(-231423225), character.AsianFontName);
    }

    internal void WriteComplexScriptFontName() {
        writer.WriteStrValueElement(StringTable.GetString2(-231423025), character.ComplexScriptFontName);
    }

    internal void WriteLocalizeFont() {
        // LocalizeFont is skipped when its value is 0.
        if ((int)character.LocalizeFont.Value != 0) {
            writer.WriteFormulaElement(StringTable.GetString2(-231423073), character.LocalizeFont.Ufe, (int)character.LocalizeFont.Value);
        }
    }

    internal void WriteComplexScriptSize() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231423400), character.ComplexScriptSize);
    }

    internal void WriteLanguage() {
        // With a default LangID and a non-empty language name, the name is written as a string; in
        // every other case the numeric LangID is written under the same element name.
        if (character.LangID.IsDefault && character.GetLanguageName().Value != string.Empty) {
            writer.WriteStrValueElement(StringTable.GetString2(-231420599), character.GetLanguageName());
            return;
        }

        writer.WriteIntValueElement(StringTable.GetString2(-231420599), character.LangID);
    }
}
