/*
 * Describes PaletteType to FormatBinderBase. The static constructor sets targetType before first
 * use, and RegisterMembers adds five read-write members by pooled name, the last two shared with
 * the other binders. ReferenceType reports ObjectTypes.Object.
 */
using System;

internal sealed partial class PaintTypeBinder : FormatBinderBase {
    static PaintTypeBinder() {
        targetType = typeof(PaletteType);
    }
    public override void RegisterMembers() {
        RegisterMember(StringPool.Get(-969360526), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969406437), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969044406), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969284929), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969442374), MemberKind.ReadWrite);
    }
    public override Type TargetType() {
        return targetType;
    }
    protected override Type ReferenceType() {
        return ObjectTypes.Object;
    }
}
