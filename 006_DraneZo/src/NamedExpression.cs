/*
 * Points at an ItemContainer either directly or by an id string, and Resolve writes a tag fragment
 * carrying a name for it.
 */
using System;

sealed class NamedExpression : ReferenceBase
{

   private ItemContainer algObj;
   private String algObjId;

   private NamedExpression(ItemContainer algObj)
   {
      this.algObj = algObj;
   }
   internal NamedExpression(String algObjId)
   {
      this.algObjId = algObjId;
   }


   internal ItemContainer GetExpression()
   {
      return algObj;
   }
   internal void SetExpression(ItemContainer value)
   {
      algObj = value;
   }

   internal String GetName()
   {
      return algObjId;
   }

   internal void SetName(String value)
   {
      algObjId = value;
   }
   /// <summary>
   /// A set container wins over the id: its name is used, and only otherwise is the id looked up
   /// through arBase.
   /// </summary>
   internal override String Resolve(ResourceRegistry4 arBase)
   {
      return "<hc:sbmb7ihsxqvzkyimg a0=\"" + (algObj != null ? algObj.name : arBase.GetAttributeValue(algObjId));
   }
}
