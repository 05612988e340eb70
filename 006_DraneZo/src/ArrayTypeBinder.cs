/*
 * Describes BitmapType to the FormatBinderBase machinery. The static constructor sets the shared
 * targetType before first use, RegisterMembers adds five read-write members by pooled name, and
 * ReferenceType reports ObjectTypes.Object.
 */
using System;

internal sealed partial class ArrayTypeBinder : FormatBinderBase {
    static ArrayTypeBinder() {
        targetType = typeof(BitmapType);
    }
    public override void RegisterMembers() {
        RegisterMember(StringPool.Get(-969443889), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969121965), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969443451), MemberKind.ReadWrite);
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
