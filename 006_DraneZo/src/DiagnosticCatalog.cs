/*
 * Defines five diagnostic codes as sealed enum-like instances, each starting with an empty detail
 * list. Codes constructed with addDetail left true gain one fixed NodeGroup3 detail; CodeOne and
 * CodeFive pass false and keep none. The constructor calls Seal only after any detail has been
 * added.
 */
using System;

internal sealed class DiagnosticCatalog : GroupNode3, IRenderable3, IRenderable, INamed3
   {
      public sealed class DiagnosticCode : EnumBase
      {
         public static readonly DiagnosticCode CodeOne = new DiagnosticCode(StringDecoder2.GetString(1581245879), false);

         public static readonly DiagnosticCode CodeTwo = new DiagnosticCode(StringDecoder2.GetString(1581245505));

         public static readonly DiagnosticCode CodeThree = new DiagnosticCode(StringDecoder2.GetString(1581245549));

         public static readonly DiagnosticCode CodeFour = new DiagnosticCode(StringDecoder2.GetString(1581245561));

         public static readonly DiagnosticCode CodeFive = new DiagnosticCode(StringDecoder2.GetString(1581245444), false);

         private DiagnosticCode(string name, bool addDetail = true)
             : base(name, Array.Empty<ErrorDetail>())
         {
            if (addDetail)
            {
               AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581245939), new XmlWrapper(StringDecoder2.GetString(1581246929))) });
            }
            Seal();
         }
      }
   }
