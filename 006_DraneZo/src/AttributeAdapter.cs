/*
 * Wraps an attribute-scoped, COM-visible adapter whose label, value and type accessors read and
 * write the Name, Value and Type of the object returned by GetValue3. It holds no state of its
 * own, so every call goes back through GetValue3.
 */
using System;

[global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
[global::Scope(global::ElementKind.Attribute)]
internal sealed class AttributeAdapter : ValueHolder11<TextAreaElement>
{

   [System.Runtime.CompilerServices.SpecialName]
   public  override string GetLabel()
   {
      string result = this.GetValue3().Name;
      return result;
   }


   [System.Runtime.CompilerServices.SpecialName]
   public  override void SetLabel(global::System.String value)
   {
      // Setting the label renames the wrapped object itself.
      this.GetValue3().Name = value;
   }


   [System.Runtime.CompilerServices.SpecialName]
   public  override string GetValue()
   {
      string result = this.GetValue3().Value;
      return result;
   }


   [System.Runtime.CompilerServices.SpecialName]
   public  override void SetValue(global::System.String value)
   {
      this.GetValue3().Value = value;
   }


   public  string GetAttributeType()
   {
      string result = this.GetValue3().Type;
      return result;
   }


}
