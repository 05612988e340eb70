/*
 * Style record of color, code, font style, variant, token kind and name. The field initializers
 * give black, Code3, normal, normal and unknown, but the constructor shown overwrites every field.
 * Equality goes through AreEqual.
 */
using System;

internal sealed partial class StyleState : IEquatable<StyleState>, ICloneable {
    private string name;

    private PackedBytes color = Color2.ColorNames.BasicColors.Black;

    private CodeValue code = CodeValue.Code3;

    private FontStyleKind fontStyle = FontStyleKind.Normal;

    private FontVariantKind variant = FontVariantKind.Normal;

    private TokenKind tokenKind = TokenKind.Unknown;

    internal StyleState(PackedBytes color, CodeValue code, FontStyleKind fontStyle, FontVariantKind variant, TokenKind tokenKind, string name) {
        this.color = color;
        this.code = code;
        this.fontStyle = fontStyle;
        this.variant = variant;
        this.tokenKind = tokenKind;
        this.name = name;
    }

    public bool Equals(StyleState other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj) {
        if (Guard.IsNull(obj)) {
            return false;
        }

        // Only another StyleState matches; the type test also rejects anything that is not one
        // before AreEqual runs.
        return obj is StyleState && Equals((StyleState)obj);
    }
}
