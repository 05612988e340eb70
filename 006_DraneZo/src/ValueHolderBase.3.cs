/*
 * Base value holder whose getters all return null and whose setters all throw
 * NotSupportedException. A derived holder overrides only the members it supports.
 */
using System;

internal class ValueHolderBase
{
   public virtual object GetValue()
   {
      return null;
   }
   public virtual void SetValue( object value )
   {
      throw new NotSupportedException( ResourceStrings.GetText(-924828259) );
   }
   public virtual object GetExtra()
   {
      return null;
   }
   public virtual void SetExtra( object value )
   {
      throw new NotSupportedException( ResourceStrings.GetText(-924828259) );
   }
   public virtual object GetTag()
   {
      return null;
   }
   public virtual void SetTag( object value )
   {
      throw new NotSupportedException( ResourceStrings.GetText(-924828259) );
   }
   public virtual object GetCache()
   {
      return null;
   }
}
