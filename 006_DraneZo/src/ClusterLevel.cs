using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A list of clusters.
/// </summary>
internal sealed class ClusterLevel<T0> : IEnumerable<Cluster<T0>>
{
   /// <summary>
   /// Creates the new list.
   /// </summary>
   /// <param name="value">The list.</param>
   /// <param name="initialValue">The initial value.</param>
   public ClusterLevel(Cluster<T0>[] value, double initialValue = 0)
   {
      // The array is kept by reference, not copied. Later writes to the caller's array show
      // through Count, the indexer and enumeration.
      this.value = value;
      this.initialValue = initialValue;
   }

   /// <summary>
   /// Returns the array length.
   /// </summary>
   /// <returns>Returns the array length.</returns>
   public int Count()
   {
      return value.Length;
   }

   /// <summary>
   /// Returns the initial value.
   /// </summary>
   /// <returns>Returns the value.</returns>
   public double InitialValue()
   {
      return initialValue;
   }

   /// <summary>
   /// Returns the item by index.
   /// </summary>
   /// <param name="index">The item index.</param>
   public Cluster<T0> this[int index]
   {
      get
      {
         // An index outside 0..Count()-1 throws IndexOutOfRangeException from the array.
         return value[index];
      }
   }

   public override string ToString()
   {
      return this.FormatItems(true);
   }

   private string FormatItems(bool withInitialValue)
   {
      Cluster<T0> current = default(Cluster<T0>);
      // With the initial value, the prefix is a format string filled with InitialValue();
      // otherwise it is a fixed prefix. Either prefix is closed by the '}' appended below.
      var builder = withInitialValue ? new StringBuilder(string.Format(StringTable5.Lookup(-844425243), (object)this.InitialValue())) : new StringBuilder(StringTable5.Lookup(-844996710));
      foreach (var item in this)
      {
         current = item;
         builder.Append((object)current).Append(StringTable5.Lookup(-844758424));
      }

      if (this.Count() > 0)
      {
         // Drops the separator left after the last item, which assumes that separator is two
         // characters long. An empty list skips this.
         builder.Remove(builder.Length - 2, 2);
      }

      builder.Append('}');
      return builder.ToString();
   }

   /// <summary>
   /// Returns an enumerator that iterates through a collection.
   /// </summary>
   public IEnumerator<Cluster<T0>> GetEnumerator()
   {
      return ((IEnumerable<Cluster<T0>>)value).GetEnumerator();
   }

   /// <summary>
   /// Returns an enumerator that iterates through a collection.
   /// </summary>
   IEnumerator IEnumerable.GetEnumerator()
   {
      return this.GetEnumerator();
   }

   private readonly Cluster<T0>[] value;

   private readonly double initialValue;
}
