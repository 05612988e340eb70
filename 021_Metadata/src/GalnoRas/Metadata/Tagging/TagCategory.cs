using System;

namespace GalnoRas.Metadata.Tagging
{
              /// <summary>  
           /// Base class for categorized tags.  
           /// </summary>  
           public class TagCategory  
    {
        /// <summary>  
               /// Returns a <see cref="System.String" /> that represents this instance.  
               /// </summary>  
               /// <returns>  
               /// A <see cref="System.String" /> that represents this instance.  
               /// </returns>  
               public override string ToString()
        {
            String fullname = this.GetType().Name;
            // Drops the last 11 characters, the length of "TagCategory": "PersonTagCategory" gives
            // "Person" and TagCategory itself gives "". A type name under 11 characters makes
            // Substring throw.
            return fullname.Substring(0, fullname.Length - 11);
        }

    }
}
