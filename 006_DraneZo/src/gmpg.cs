/*
 * Three sealed mappings derived from EntityMappingBase each pair one entity type with the shared
 * KeyTypes.KeyType and register Required rules. A static constructor stores the entity type in
 * entityType, which GetEntityType returns, and ConfigureRules adds one Required rule per key from
 * ConfigurationHelper.GetConfigKey.
 */
using System;

internal sealed partial class EntityMappingPrimary : EntityMappingBase
{
    /// <summary>
    /// Runs before the first instance is created, so entityType is set before any GetEntityType
    /// call reads it.
    /// </summary>
    static EntityMappingPrimary() => entityType = typeof(PrimaryEntity);
    public override void ConfigureRules()
    {
        // Primary's last two keys are also registered by the other two mappings.
        AddRule(ConfigurationHelper.GetConfigKey(660852767), ConfigFlag.Required);
        AddRule(ConfigurationHelper.GetConfigKey(661060312), ConfigFlag.Required);
        AddRule(ConfigurationHelper.GetConfigKey(661610124), ConfigFlag.Required);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetEntityType() => entityType;
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetKeyType() => KeyTypes.KeyType;
}
internal sealed partial class EntityMappingSecondary : EntityMappingBase
{
    static EntityMappingSecondary() => entityType = typeof(SecondaryEntity);
    public override void ConfigureRules()
    {
        // Secondary has only the two keys common to all three mappings.
        AddRule(ConfigurationHelper.GetConfigKey(661060312), ConfigFlag.Required);
        AddRule(ConfigurationHelper.GetConfigKey(661610124), ConfigFlag.Required);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetEntityType() => entityType;
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetKeyType() => KeyTypes.KeyType;
}
internal sealed partial class EntityMappingTertiary : EntityMappingBase
{
    static EntityMappingTertiary() => entityType = typeof(TertiaryEntity);
    public override void ConfigureRules()
    {
        // Tertiary's first key differs from Primary's first key.
        AddRule(ConfigurationHelper.GetConfigKey(661067098), ConfigFlag.Required);
        AddRule(ConfigurationHelper.GetConfigKey(661060312), ConfigFlag.Required);
        AddRule(ConfigurationHelper.GetConfigKey(661610124), ConfigFlag.Required);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetEntityType() => entityType;
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetKeyType() => KeyTypes.KeyType;
}
