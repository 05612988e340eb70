/*
 * Decides whether a named item's parsed category appears in the handler's etsz set. An empty set
 * returns false before any parsing, so a name that cannot be parsed throws ArgumentException only
 * when the set has entries.
 */
using System;
using System.Linq;

internal sealed class KnownKindValidator : FilterHandler
   {
      public override bool IsRegistered(NamedItemSet item)
      {
         if (!GetHandler().etsz().Any())
         {
            return false;
         }
         if (!ConfigFormatConverter.TryParseFormat(item.GetName(), out CategoryInfo value))
         {
            throw new ArgumentException(StringDecoder2.GetString(1580446287) + item.GetName());
         }
         return GetHandler().etsz().Contains(value);
      }
   }
