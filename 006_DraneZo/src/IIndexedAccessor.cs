/*
 * Sized store of int values that can be read and written by either an int or a long index.
 */
using System;using System.Collections.Generic;
internal interface IIndexedAccessor:ISized{
int this[int index]{get;set;}
int this[long index]{get;set;}}
