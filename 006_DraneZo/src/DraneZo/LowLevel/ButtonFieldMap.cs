/*
 * Exposes ButtonField to scripts. The static constructor caches the host type, two read-write
 * properties are registered, and ObjectPrototype2.ObjectType is reported as the field type.
 */
using System;
namespace DraneZo.LowLevel
{
    internal sealed partial class ButtonFieldMap : BaseFieldMapping
    {
        static ButtonFieldMap() => buttonType = typeof(ButtonField);
        public override void RegisterButtonFields() { RegisterProperty(StringTable.Get(619431210), BindingKind.ReadWrite); RegisterProperty(StringTable.Get(618910524), BindingKind.ReadWrite); }
        public override global::System.Type ButtonHostType() => buttonType;
        protected override global::System.Type ButtonFieldType() => ObjectPrototype2.ObjectType;
    }
}
