/*
 * Builds an options object from the attributes of one XML node. Parse creates an empty instance
 * and ParseAttributes walks every attribute. It compares each local name case-insensitively
 * against four decoded names and stores the parsed value through the matching setter. A value that
 * fails to parse is skipped without error, so its field keeps its default: zero for the
 * identifier, and null for the three nullable fields, which lets callers tell an absent attribute
 * from an explicit false or 0.
 */
using System;
using System.Xml;

internal sealed class AttributeOptions
   {
      private uint identifier;

      /// <summary>
      /// Null means the attribute was absent or was not a valid integer.
      /// </summary>
      private int? priority;

      private bool? enabled;

      private bool? hidden;

      internal uint GetIdentifier()
      {
         return this.identifier;
      }

      internal void SetIdentifier(uint value)
      {
         this.identifier = value;
      }

      internal int? GetPriority()
      {
         return this.priority;
      }

      internal void SetPriority(int? value)
      {
         this.priority = value;
      }

      internal bool? GetEnabled()
      {
         return this.enabled;
      }

      internal void SetEnabled(bool? value)
      {
         this.enabled = value;
      }

      internal bool? GetHidden()
      {
         return this.hidden;
      }

      internal void SetHidden(bool? value)
      {
         this.hidden = value;
      }

      internal static AttributeOptions Parse(XmlNode node)
      {
         AttributeOptions options = new AttributeOptions();
         ParseAttributes(node, options);
         return options;
      }

      private static void ParseAttributes(XmlNode node, AttributeOptions options)
      {
         // If the same name appears more than once, the last value that parses wins, because each
         // match simply calls the setter again.
         foreach (XmlAttribute first in node.Attributes)
         {
            if (first.LocalName.Equals(StringDecoder2.GetString(1580949555), StringComparison.OrdinalIgnoreCase))
            {
               // Negative values and values above uint.MaxValue fail TryParse, so the identifier
               // stays at 0.
               if (uint.TryParse(first.Value, out uint identifier))
               {
                  options.SetIdentifier(identifier);
               }
            }
            else if (first.LocalName.Equals(StringDecoder2.GetString(1580949715), StringComparison.OrdinalIgnoreCase))
            {
               if (int.TryParse(first.Value, out var result))
               {
                  options.SetPriority(result);
               }
            }
            else if (first.LocalName.Equals(StringDecoder2.GetString(1580251462), StringComparison.OrdinalIgnoreCase))
            {
               // bool.TryParse accepts only "true" or "false" in any letter case, with optional
               // surrounding whitespace; text such as "1" or "yes" is ignored.
               if (bool.TryParse(first.Value, out var result2))
               {
                  options.SetEnabled(result2);
               }
            }
            else if (first.LocalName.Equals(StringDecoder2.GetString(1580949734), StringComparison.OrdinalIgnoreCase) && bool.TryParse(first.Value, out var result3))
            {
               options.SetHidden(result3);
            }
         }
      }
   }
