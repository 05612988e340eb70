/*
 * Groups tvr items: a primary one, a list of them and a test for whether any exist.
 */
using System.Collections.Generic;

internal interface IItemGroup
{
    tvr Primary();
    List<tvr> Items();
    bool HasItems();
}
