/*
 * Exposes ListBoxField to scripts with the same two read-write property keys the button and
 * numeric maps register, and reports ObjectPrototype2.ObjectType as its field type.
 */
using System;
namespace DraneZo.LowLevel
{
    internal sealed partial class ListBoxFieldMap : BaseFieldMapping
    {
        static ListBoxFieldMap() => listBoxType = typeof(ListBoxField);
        public override void RegisterListBoxFields() { RegisterProperty(StringTable.Get(619431210), BindingKind.ReadWrite); RegisterProperty(StringTable.Get(618910524), BindingKind.ReadWrite); }
        public override global::System.Type ListBoxHostType() => listBoxType;
        protected override global::System.Type ListBoxFieldType() => ObjectPrototype2.ObjectType;
    }
}
