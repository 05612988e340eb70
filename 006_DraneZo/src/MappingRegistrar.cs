/*
 * Registers four resource-key mappings, each read-write, reports MappedModel as the mapped type,
 * and takes its fallback type from TypeCatalog.
 */
using System;
using SelneNo;
using System.Drawing.Printing;
using System.Xml.XPath;

internal sealed class MappingRegistrar : RegistrarBase {
    /// <summary>
    /// The static constructor assigns modelType before any member of this class is used, so
    /// MappedType returns MappedModel.
    /// </summary>
    static MappingRegistrar() {
        modelType = typeof(MappedModel);
    }
    public override void RegisterMappings() {
        Register(ResourceKeys.Get(274254546), MappingMode.ReadWrite);
        Register(ResourceKeys.Get(274133523), MappingMode.ReadWrite);
        Register(ResourceKeys.Get(274310721), MappingMode.ReadWrite);
        Register(ResourceKeys.Get(274133537), MappingMode.ReadWrite);
    }
    public override System.Type MappedType {
        get { return modelType; }
    }
    protected override System.Type FallbackType {
        get { return TypeCatalog.DefaultType; }
    }
}
