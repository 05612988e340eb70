/*
 * Binds one Aspose.Diagram.Foreign object to an ElementBase row and moves its four image fields
 * and its Del attribute through the base-class reader and writer. ReadFields and WriteFields use
 * the same four string-table keys, so a field written under a key is dispatched again by that key.
 * Each field has two overloads: a parameterless one used when dispatching a token by name, and a
 * named one used when writing all fields.
 */
using Aspose.Diagram;
using Aspose.Diagram.Rendering;
using System.Runtime.CompilerServices;
internal sealed class ForeignImageRow : ElementBase {

    private Aspose.Diagram.Foreign foreign;

    /// <summary>
    /// The base receives the value of foreign.adtz(). The Foreign object is kept so the field and
    /// attribute methods can read and assign its properties.
    /// </summary>
    public ForeignImageRow(Aspose.Diagram.Foreign foreign, DisposableBase2 parent) : base(foreign.adtz(), parent) {
        this.foreign = foreign;
    }

    protected override void ReadFields() {
        TokenReader reader = new TokenReader();
        // The loop runs for as long as eyo reports another token. Any name that matches none of
        // the four keys is skipped without effect.
        while (abap().eyo(reader, StringTable.GetString2(-231446398))) {
            string name = reader.ooh();
            if (name == StringTable.GetString2(-231455786)) {
                WriteImgOffsetX();
            } else if (name == StringTable.GetString2(-231455833)) {
                WriteImgOffsetY();
            } else if (name == StringTable.GetString2(-231455824)) {
                WriteImgWidth();
            } else if (name == StringTable.GetString2(-231455865)) {
                WriteImgHeight();
            }
        }
    }

    protected override void WriteFields() {
        // These are the same four keys that ReadFields matches against, always written in this
        // order: X offset, Y offset, width, height.
        WriteImgOffsetX(StringTable.GetString2(-231455786));
        WriteImgOffsetY(StringTable.GetString2(-231455833));
        WriteImgWidth(StringTable.GetString2(-231455824));
        WriteImgHeight(StringTable.GetString2(-231455865));
    }

    protected override void ReadAttributes() {
        // The current Del value is passed in together with the key, and the result of the call
        // replaces it.
        foreign.Del = abap().eyo(StringTable.GetString2(-231419205), foreign.Del);
    }

    protected override void WriteAttributes() {
        abaq().snw(StringTable.GetString2(-231419205), foreign.Del);
    }

    public void WriteImgOffsetX() {
        this.fuq(foreign.ImgOffsetX);
    }

    public void WriteImgOffsetY() {
        this.fuq(foreign.ImgOffsetY);
    }

    public void WriteImgWidth() {
        this.fuq(foreign.ImgWidth);
    }

    public void WriteImgHeight() {
        this.fuq(foreign.ImgHeight);
    }

    public void WriteImgOffsetX(string name) {
        this.fuq(name, foreign.ImgOffsetX);
    }

    public void WriteImgOffsetY(string name) {
        this.fuq(name, foreign.ImgOffsetY);
    }

    public void WriteImgWidth(string name) {
        this.fuq(name, foreign.ImgWidth);
    }

    public void WriteImgHeight(string name) {
        this.fuq(name, foreign.ImgHeight);
    }
}
