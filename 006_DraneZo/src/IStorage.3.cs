/*
 * Declares a COM-visible store of string keys and values with a long length, key lookup by index,
 * and get, set, remove and clear operations.
 */
using System; using System.Runtime.InteropServices;
[ComVisible(true), obd(ooi.InterfaceIsIInspectable), qpj("Storage"), cvq] internal interface IStorage { [qpj("length")] long Length { get; } [qpj("key")] string GetKey(long index); [qpj("getItem")] string GetItem(string key); [qpj("setItem")] void SetItem(string key, string value); [qpj("removeItem")] void RemoveItem(string key); [qpj("clear")] void Clear(); }
