/*
 * Stores four ints in a value type and exposes them through an indexer for indexes 0 to 3. Any
 * other index throws IndexOutOfRangeException on both read and write.
 */
using System;

internal struct Quad
{
    private int first;
    private int second;
    private int third;
    private int fourth;
    public Quad(int first, int second, int third, int fourth)
    {
        this.first = first;
        this.second = second;
        this.third = third;
        this.fourth = fourth;
    }
    public int this[int index]
    {
        get
        {
            switch (index)
            {
            case 0:
            return first;
            case 1:
            return second;
            case 2:
            return third;
            case 3:
            return fourth;
            default:
            throw new IndexOutOfRangeException();
            }
        }
        // Because Quad is a struct, setting an element through a copy, such as a value returned
        // from a property, changes only that copy.
        set
        {
            switch (index)
            {
            case 0:
            first = value;
            return;
            case 1:
            second = value;
            return;
            case 2:
            third = value;
            return;
            case 3:
            fourth = value;
            return;
            default:
            throw new IndexOutOfRangeException();
            }
        }
    }
}
