/*
 * Mutable wrapper exposing one non-generic Hashtable through a public field.
 */
using System.Collections;

internal sealed class HashTableHolder {
	public Hashtable Table;
}
