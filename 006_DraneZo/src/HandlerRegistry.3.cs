/*
 * Stores up to six EntityHandle references in numbered slots and exposes each one through a
 * get/set method pair. GetFieldMappings turns the slots into FieldMapping entries in a fixed
 * order, from primary to senary, pairing each with a name read from StringTable. GetChildItems
 * always returns an empty array, so this registry reports no child items.
 */
using System.Collections.Generic;

internal sealed class HandlerRegistry : HandlerBase2
{
   /// <summary>
   /// All six slots start as null and stay null until their setter is called.
   /// </summary>
   private EntityHandle primaryHandler;

   private EntityHandle secondaryHandler;

   private EntityHandle tertiaryHandler;

   private EntityHandle quaternaryHandler;

   private EntityHandle quinaryHandler;

   private EntityHandle senaryHandler;

   public EntityHandle GetPrimaryHandler()
   {
      return this.primaryHandler;
   }

   public void SetPrimaryHandler(EntityHandle value)
   {
      this.primaryHandler = value;
   }

   public EntityHandle GetSecondaryHandler()
   {
      return this.secondaryHandler;
   }

   public void SetSecondaryHandler(EntityHandle value)
   {
      this.secondaryHandler = value;
   }

   public EntityHandle GetTertiaryHandler()
   {
      return this.tertiaryHandler;
   }

   public void SetTertiaryHandler(EntityHandle value)
   {
      this.tertiaryHandler = value;
   }

   public EntityHandle GetQuaternaryHandler()
   {
      return this.quaternaryHandler;
   }

   public void SetQuaternaryHandler(EntityHandle value)
   {
      this.quaternaryHandler = value;
   }

   public EntityHandle GetQuinaryHandler()
   {
      return this.quinaryHandler;
   }

   public void SetQuinaryHandler(EntityHandle value)
   {
      this.quinaryHandler = value;
   }

   public EntityHandle GetSenaryHandler()
   {
      return this.senaryHandler;
   }

   public void SetSenaryHandler(EntityHandle value)
   {
      this.senaryHandler = value;
   }

   /// <summary>
   /// Always returns six entries in slot order, even for empty slots. A null handle casts to null,
   /// while a non-null handle that does not implement INamed2 throws InvalidCastException when the
   /// cast runs.
   /// </summary>
   public FieldMapping[] GetFieldMappings()
   {
      List<FieldMapping> list = new List<FieldMapping>();
      list.Add(new FieldMapping(StringTable.bbaj(1815049512), (INamed2)primaryHandler));
      list.Add(new FieldMapping(StringTable.bbaj(1815049535), (INamed2)secondaryHandler));
      list.Add(new FieldMapping(StringTable.bbaj(1815049474), (INamed2)tertiaryHandler));
      list.Add(new FieldMapping(StringTable.bbaj(1815049481), (INamed2)quaternaryHandler));
      list.Add(new FieldMapping(StringTable.bbaj(1815049500), (INamed2)quinaryHandler));
      list.Add(new FieldMapping(StringTable.bbaj(1815049699), (INamed2)senaryHandler));
      return list.ToArray();
   }

   /// <summary>
   /// Creates a new empty array on every call, so callers never share one instance.
   /// </summary>
   public ChildItem[] GetChildItems()
   {
      return new ChildItem[0];
   }
}
