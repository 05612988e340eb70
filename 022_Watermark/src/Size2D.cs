internal partial struct Size2D
{
    private double width;
    private double height;

    public Size2D(double width, double height)
    {
        // Assigning default first lets the constructor call bst and bss before every field has
        // been set.
        this = default(Size2D);
        bst(width);
        bss(height);
    }
}
