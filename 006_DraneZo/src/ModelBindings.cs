/*
 * Describes ProfileType to the FormatBinderBase machinery. The static constructor sets targetType,
 * RegisterMembers adds seven read-write members by pooled name, and ReferenceType reports
 * ObjectTypes.Object.
 */
using System;

internal sealed partial class ModelBindings : FormatBinderBase {
    static ModelBindings() {
        targetType = typeof(ProfileType);
    }
    public override void RegisterMembers() {
        RegisterMember(StringPool.Get(-969456158), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969107030), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-968932762), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969456141), MemberKind.ReadWrite);
        // These last two pooled names are also registered by the array, paint and raster binders.
        RegisterMember(StringPool.Get(-969284929), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969442374), MemberKind.ReadWrite);
        RegisterMember(StringPool.Get(-969456244), MemberKind.ReadWrite);
    }
    public override Type TargetType() {
        return targetType;
    }
    protected override Type ReferenceType() {
        return ObjectTypes.Object;
    }
}
