/*
 * Binds an AnimatedValueTarget as two properties: a read-write one over BaseVal and a read-only
 * one over AnimVal. Each wraps its node through ValueConverter and reports null when the node is
 * absent.
 */
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.ComponentModel;

namespace DraneZo.Internal.Kernel
{
    sealed class AnimatedBaseValueBinding : BindingBase<AnimatedValueTarget> {


        [System.Runtime.CompilerServices.SpecialName]
        public override string ElementName() => StringTable.xmn(-74615497);

        

        protected override void RegisterProperties(BindingContext<AnimatedValueTarget>.PropertyBuilder properties)
        {
            
            properties.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, this.GetBaseValue, this.SetBaseValue);
            // No setter is passed, matching ValueKind.ReadOnly, and a null AnimVal is returned as
            // null instead of being wrapped.
            properties.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, (AnimatedValueTarget target) => {

                DomNode2 node = target.AnimVal;
                if (node == null)
                {
                    return null;
                }
                return ValueConverter.cill(node, bybm()).cilj();
                
            }, null);
            
        }

        private BindingValue GetBaseValue(AnimatedValueTarget target) {
            

            DomNode2 node = target.BaseVal;
            if (node == null)
            {
                return null;
            }
            return ValueConverter.cill(node, bybm()).cilj();
        }

        private void SetBaseValue(AnimatedValueTarget target, BindingValue value) {

            // The unwrapped value must be an AspectRatioElement or null; any other type makes the
            // cast throw InvalidCastException.
            target.BaseVal = (AspectRatioElement)value.abcg();
            
            
        }
    }
}
