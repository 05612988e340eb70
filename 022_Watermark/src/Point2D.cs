internal partial struct Point2D
{
    private double xValue;
    private double yValue;

    public Point2D(double x, double y)
    {
        // Assigning default first lets the constructor call blf and blg before every field has
        // been set.
        this = default(Point2D);
        blf(x);
        blg(y);
    }
}
