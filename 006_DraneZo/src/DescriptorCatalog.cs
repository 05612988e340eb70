internal sealed partial class DescriptorCatalog : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
   {
      public sealed partial class Descriptor : EnumBase
      {
         /// <summary>
         /// Each predefined descriptor pairs two decoded strings. These fields are not readonly, so
         /// an assignment elsewhere can replace an entry, while references taken earlier keep the
         /// old instance.
         /// </summary>
         public static Descriptor Variant01 = new Descriptor(StringDecoder2.GetString(1581249330), StringDecoder2.GetString(1581249474));

         public static Descriptor Variant02 = new Descriptor(StringDecoder2.GetString(1581249490), StringDecoder2.GetString(1581249507));

         public static Descriptor Variant03 = new Descriptor(StringDecoder2.GetString(1581249523), StringDecoder2.GetString(1581249411));

         public static Descriptor Variant04 = new Descriptor(StringDecoder2.GetString(1581249427), StringDecoder2.GetString(1581249440));

         public static Descriptor Variant05 = new Descriptor(StringDecoder2.GetString(1581249456), StringDecoder2.GetString(1581249116));

         public static Descriptor Variant06 = new Descriptor(StringDecoder2.GetString(1581249132), StringDecoder2.GetString(1581249149));

         public static Descriptor Variant07 = new Descriptor(StringDecoder2.GetString(1581249037), StringDecoder2.GetString(1581249053));

         public static Descriptor Variant08 = new Descriptor(StringDecoder2.GetString(1581249069), StringDecoder2.GetString(1581249085));

         /// <summary>
         /// Variant09 is the only entry built from a single string, so it goes through the
         /// one-argument constructor.
         /// </summary>
         public static Descriptor Variant09 = new Descriptor(StringDecoder2.GetString(1581249229));

         public static Descriptor Variant10 = new Descriptor(StringDecoder2.GetString(1581249247), StringDecoder2.GetString(1581249262));

         public static Descriptor Variant11 = new Descriptor(StringDecoder2.GetString(1581249278), StringDecoder2.GetString(1581249167));

         public static Descriptor Variant12 = new Descriptor(StringDecoder2.GetString(1581249183), StringDecoder2.GetString(1581249197));

         public static Descriptor Variant13 = new Descriptor(StringDecoder2.GetString(1581249213), StringDecoder2.GetString(1581251916));

         public static Descriptor Variant14 = new Descriptor(StringDecoder2.GetString(1581251932), StringDecoder2.GetString(1581251944));

         public static Descriptor Variant15 = new Descriptor(StringDecoder2.GetString(1581251960), StringDecoder2.GetString(1581251851));

         public static Descriptor Variant16 = new Descriptor(StringDecoder2.GetString(1581251867), StringDecoder2.GetString(1581251883));

         public static Descriptor Variant17 = new Descriptor(StringDecoder2.GetString(1581251899), StringDecoder2.GetString(1581252042));

         /// <summary>
         /// Builds a descriptor for any caller-supplied value, always pairing it with the same
         /// decoded first string. Each call constructs a new instance, so two calls with equal text
         /// give distinct objects. None of them is one of the predefined variants.
         /// </summary>
         public static Descriptor Create(string stringValue)
         {
            Descriptor @result = new Descriptor(StringDecoder2.GetString(1581226934), stringValue);
            return @result;
         }
      }
   }
