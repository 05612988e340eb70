/*
 * Binds the SchemaDefinition type for a format binder: it registers three property names from the
 * string pool and reports the schema contract type as its contract.
 */
using System;

internal sealed class SchemaTypeMap : FormatBinderBase
{
    private static readonly Type targetType;

    static SchemaTypeMap()
    {
        targetType = typeof(SchemaDefinition);
    }

    public override void RegisterMappings()
    {
        this.Register(StringPool.Get(-969454823), MemberKind.Property);
        this.Register(StringPool.Get(-969284929), MemberKind.Property);
        this.Register(StringPool.Get(-969442374), MemberKind.Property);
    }

    public override Type TargetType
    {
        get { return targetType; }
    }

    protected override Type ContractType
    {
        get { return ObjectTypes.SchemaContract; }
    }
}
