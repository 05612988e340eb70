/*
 * Stores two integer page numbers as a mutable pair through plain properties that accept any int,
 * including zero or negative values, without checking order.
 */
namespace GalnoRas.Merger.Domain.Options
{
    public class PageNumbersPair
    {
     
      private int firstOfPair;	     
      private int secondOfPair;

      /// <summary>
      /// Both numbers stay zero until their setters are called.
      /// </summary>
      public PageNumbersPair()
      {
      }

      public int FirstOfPair
      {
        get
        {
          return this.firstOfPair;
        }
        set
        {
          this.firstOfPair = value;
        }
      }

      public int SecondOfPair
      {
        get
        {
          return this.secondOfPair;
        }
        set
        {
          this.secondOfPair = value;
        }
      }

    }
}
