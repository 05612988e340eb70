/*
 * Reports ComboBoxField as the target type and Field as its field type, caching both in a static
 * constructor that runs once, before either override is used.
 */
using System;
using DraneZo.Forms;
namespace DraneZo.LowLevel
{
    internal sealed partial class ComboBoxFieldMap : FieldPropertyAccessor
    {
        static ComboBoxFieldMap()
        {
            comboBoxType = typeof(ComboBoxField);
            fieldType = typeof(Field);
        }
        public override global::System.Type GetTargetType() => comboBoxType;
        protected override global::System.Type ComboBoxFieldType() => fieldType;
    }
}
