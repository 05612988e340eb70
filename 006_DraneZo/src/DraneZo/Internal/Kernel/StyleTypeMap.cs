/*
 * Registers five property names for TransformDescriptor, with FunctionRegistry.ebgj as the parent
 * type. ElementType returns ddhe, which the static constructor assigns before the class is first
 * used.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace DraneZo.Internal.Kernel
{
    sealed partial class StyleTypeMap : TypeRegistrationBase
    {
        public override void RegisterEntries()
        {
            eyvu(StringTable.xmn(-75355569), RegistrationKind.Property);
            eyvu(StringTable.xmn(-75356273), RegistrationKind.Property);
            eyvu(StringTable.xmn(-75356227), RegistrationKind.Property);
            // These last two entries use the same keys that PaintTypeMap and ViewBoxTypeMap
            // register.
            eyvu(StringTable.xmn(-74710698), RegistrationKind.Property);
            eyvu(StringTable.xmn(-75355184), RegistrationKind.Property);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override Type ElementType() => ddhe;

        

        [System.Runtime.CompilerServices.SpecialName]
        protected override Type ParentType() => FunctionRegistry.ebgj;
        

        static StyleTypeMap()
        {
            ddhe = typeof(TransformDescriptor);
        }
    }
}
