/*
 * Declares a map from uint keys to lists of ints, with lookups in both directions and overloads
 * for adding or replacing values.
 */
using System.Collections.Generic; using System.Runtime.CompilerServices; using System;
#pragma warning disable

/// <summary>
/// Add overloads accept int, uint, char, long, list or array values, but Set accepts only an int or
/// a list.
/// </summary>
internal interface IIntMap : aug { string GetName(uint key); System.Collections.Generic.List<int> GetValues(uint key); int GetCount(uint key); uint GetKey(System.Collections.Generic.List<int> values); uint ToKey(int value); System.Collections.Generic.List<uint> GetKeys(System.Collections.Generic.List<int> values); System.Collections.Generic.List<uint> GetKeys(int value); void Add(uint key, int value); void Add(uint key, uint value); void Add(uint key, char value); void Add(uint key, long value); void Add(uint key, System.Collections.Generic.List<int> values); void Add(uint key, int[] values); void Set(uint key, int value); void Set(uint key, System.Collections.Generic.List<int> values); }
