/*
 * Registers two property names for StyleDescriptor, with FunctionRegistry.ebgj as the parent type.
 * The static constructor assigns ddad before ElementType can first return it.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace DraneZo.Internal.Kernel
{
    sealed partial class PaintTypeMap : TypeRegistrationBase
    {
        public override void RegisterEntries()
        {
            // These two keys are also registered by StyleTypeMap and ViewBoxTypeMap.
            eyvu(StringTable.xmn(-74710698), RegistrationKind.Property);
            eyvu(StringTable.xmn(-75355184), RegistrationKind.Property);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override Type ElementType() => ddad;
        

        [System.Runtime.CompilerServices.SpecialName]
        protected override Type ParentType() => FunctionRegistry.ebgj;
        

        static PaintTypeMap() {
            ddad = typeof(StyleDescriptor);
        }
    }
}
