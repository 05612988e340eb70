/*
 * Registers six property names for ViewBoxDescriptor with RegistrationKind.Property and reports
 * FunctionRegistry.ebgj as the parent type. The static constructor sets ddhf, which ElementType
 * returns.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace DraneZo.Internal.Kernel
{
    sealed partial class ViewBoxTypeMap : TypeRegistrationBase
    {
        static ViewBoxTypeMap() {
            ddhf = typeof(ViewBoxDescriptor);
        }
        public override void RegisterEntries()
        {
            eyvu(StringTable.xmn(-74625704), RegistrationKind.Property);
            eyvu(StringTable.xmn(-74614409), RegistrationKind.Property);
            eyvu(StringTable.xmn(-74625718), RegistrationKind.Property);
            eyvu(StringTable.xmn(-74614460), RegistrationKind.Property);
            // The final two keys match those in PaintTypeMap and StyleTypeMap, so all three maps
            // share them.
            eyvu(StringTable.xmn(-74710698), RegistrationKind.Property);
            eyvu(StringTable.xmn(-75355184), RegistrationKind.Property);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override Type ElementType() => ddhf;
        

        [System.Runtime.CompilerServices.SpecialName]
        protected override Type ParentType() => FunctionRegistry.ebgj;
        
    }
}
