/*
 * Growable list of doubles, where size counts the used slots and items.Length is the capacity.
 * Reads, writes and removals check the index against size, not capacity. Add is Insert at the end,
 * and Insert grows the array through EnsureCapacity, which at least doubles it. TrimExcess shrinks
 * the array back to exactly size.
 */
using System;

internal sealed class DoubleList
{
 protected int size;
 protected double[] items;
 public DoubleList()
 {
  items = new double[ 2];
 }
 /// <summary>
 /// Adopts the caller's array itself, not a copy, so later changes through either side are seen by
 /// both; count becomes the used length.
 /// </summary>
 public DoubleList( double[] values, int count)
 {
  if( values == null)
   throw new ArgumentException( StringTable.GetString2( -231301419));
  if( count < 0 || count > values.Length)
   throw new ArgumentException( StringTable.GetString2( -231301449));
  items  = values;
  size = count;
 }
 /// <summary>
 /// A negative capacity makes the array creation throw. A zero capacity works because
 /// EnsureCapacity falls back to the requested size when doubling gives zero.
 /// </summary>
 public DoubleList( int capacity)
 {
  items = new double[ capacity];
 }
 public int GetCount()
 {
  return size;
 }
 public double GetValue( int index)
 { 
  if( index < 0 || index >= this.size)
  {
   throw new ArgumentException( StringTable.GetString2( -231421658) + index +      
    StringTable.GetString2( -231421610) + this.size + StringTable.GetString2( -231417482));
  }
  return items[ index];
 }
 public void SetValue( double value, int index)
 {
  if( index < 0 || index >= this.size)
   throw new ArgumentException( StringTable.GetString2( -231421658) + index +      
    StringTable.GetString2( -231421610) + this.size + StringTable.GetString2( -231417482));
  this.items[ index] = value;
 }
 public void RemoveAt( int index)
 {
  if( index < 0 || index >= this.size)
  {
   throw new ArgumentException( StringTable.GetString2( -231421658) + index +      
    StringTable.GetString2( -231421610) + this.size + StringTable.GetString2( -231417482));
  }
  // Shifts later items one slot left. The old last slot keeps its value but lies beyond size, so
  // it can no longer be read.
  for( int i = index + 1; i < this.size; i++)
  {
   items[ i - 1] = this.items[ i];
  }
  this.size--;
 }
 public void Add( double value)
 {
  Insert( value, this.size);
 }
 public void Insert( double value, int index)
 {
  // index may equal size, which appends; this is the path Add takes.
  if( index < 0 || index > this.size)
  {
   throw new ArgumentException( StringTable.GetString2( -231421295) + index +
    StringTable.GetString2( -231421610) + this.size + StringTable.GetString2( -231417482));
  }
  EnsureCapacity( this.size + 1);
  // Moves items right from the end down to index, so none is overwritten before it is copied.
  for( int i = this.size; i > index; i--)
  {
   this.items[ i] = this.items[ i - 1];
  }
  this.items[ index] = value;
  this.size++;
 }
 public void EnsureCapacity( int capacity)
 {
  if( this.items.Length < capacity)
  {
   // Example: length 2, size 2, Add asks for 3; doubling gives 4, which is enough, so the new
   // length is 4.
   int newLength = 2 * this.items.Length;
   if( newLength < capacity)
    newLength = capacity;
   double[] grown = new double[ newLength];
   for( int i = 0; i < this.size; i++)
    grown[ i] = this.items[ i];
   this.items = grown;
  }
 }
 public void TrimExcess()
 {
  if( this.size < this.items.Length)
  {
   // With size 0 this leaves an empty array; the next Insert then grows it to exactly the needed
   // size.
   double[] trimmed = new double[ this.size];
   for( int i = 0; i < this.size; i++)
   {
    trimmed[ i] = this.items[ i];
   }
   this.items = trimmed;
  }
 }
}
