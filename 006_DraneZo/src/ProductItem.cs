/*
 * Holds a product's item list, name, quantity and price. The constructor fills them through
 * private setters, so no caller can change them afterwards. The values are stored without range
 * checks. GetItems hands back the very list given to the constructor, so later changes to that
 * list show through.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class ProductItem
{
    private readonly List<string> items;
    private string name;
    private int quantity;
    private float price;

    internal ProductItem(List<String> items, float price, string name, int quantity)
    {
        this.items = items;
        SetPrice(price);
        SetName(name);
        SetQuantity(quantity);
    }

    public IEnumerable<string> GetItems()
    {
        return items;
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string name)
    {
        this.name = name;
    }

    public int GetQuantity()
    {
        return quantity;
    }

    private void SetQuantity(int quantity)
    {
        this.quantity = quantity;
    }

    public float GetPrice()
    {
        return price;
    }

    private void SetPrice(float price)
    {
        this.price = price;
    }
}
