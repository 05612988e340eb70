/*
 * Exposes the Align string of an AlignableElement as one read-write binding property. The element,
 * attribute and property names all come from StringTable, and reads and writes go through GetAlign
 * and SetAlign.
 */
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace DraneZo.Internal.Kernel
{
    sealed class AlignAttributeBinding : BindingBase<AlignableElement> {
        

        [System.Runtime.CompilerServices.SpecialName]
        public override string ElementName() => StringTable.xmn(-74625221);
        

        [System.Runtime.CompilerServices.SpecialName]
        public override string AttributeName() => StringTable.xmn(-74625644);
        

        protected override void RegisterProperties(BindingContext<AlignableElement>.PropertyBuilder properties) {


            properties.fazh(StringTable.xmn(-74625748), ValueKind.ReadWrite, new Func<AlignableElement, BindingValue>(this.GetAlign), new Action<AlignableElement, BindingValue>(this.SetAlign));

            

        }

        private BindingValue GetAlign(AlignableElement element) => fazb(element.Align);
        

        private void SetAlign(AlignableElement element, BindingValue value) {


            // Convert.ChangeType turns a non-string value into its text form through IConvertible,
            // so a number or boolean is stored as its string form.
            element.Align = (string)Convert.ChangeType(value.abdk(), typeof(string));
            
            
            
        }
    }
}
