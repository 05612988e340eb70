/*
 * Supplies a title and an array of string items.
 */
using System;

interface IListProvider
{
    String[] GetItems();
    String GetTitle();
}
