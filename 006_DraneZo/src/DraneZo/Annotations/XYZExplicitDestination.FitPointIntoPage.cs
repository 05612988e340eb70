namespace DraneZo.Annotations
{
/// <summary>
/// Class for XYZ explicit destination
/// </summary>
public sealed partial class XYZExplicitDestination : ExplicitDestination
{
/// <summary>
/// Gets the X coordinate.
/// The X coordinate in default user space of the upper-left corner of the window displaying the page.
/// A value of null indicates that no X coordinate is specified.
/// </summary>
public double Left => GetNumber(2);

/// <summary>
/// Gets the Y coordinate.
/// The Y coordinate in default user space of the upper-left corner of the window displaying the page.
/// A value of null indicates that no Y coordinate is specified.
/// </summary>
public double Top => GetNumber(3);

/// <summary>
/// Gets zoom, i.e. A zoom factor to use to display the page when data is not NULL.
/// </summary>
public double Zoom => GetNumber(4);

/// <summary>
/// An unrotated page leaves the point unchanged. Otherwise the point is rotated together with the
/// page box and shifted so the rotated box's lower-left corner becomes the origin, which maps
/// unrotated coordinates onto the visible page.
/// </summary>
private static Point FitPointIntoPageSize(Page page, Point pt)
{
    if (page.Rotate != 0)
    {
        var matrix = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
        var newPageRect = matrix.Transform(page.GetPageRect(true));
        matrix.E -= newPageRect.LLX;
        matrix.F -= newPageRect.LLY;
                    
        pt = matrix.Transform(pt);
    }

    return pt;
}

/// <summary>
/// Creates XYZ explicit destination with specified parameters
/// </summary>
/// <param name="page">The page.</param>
/// <param name="left">The X coordinate.Coordinate in default user space of the upper-left corner of the window displaying the page.
/// null indicates that no X coordinate is specified.</param>
/// <param name="top">The Y coordinate.Coordinate in default user space of the upper-left corner of the window displaying the page.
/// null indicates that no Y coordinate is specified.</param>
/// <param name="zoom">The A zoom factor to use to display the page when data is not NULL.</param>
/// <param name="considerRotation">if set to <c>true</c> left and top attributes are considered to be related to unrotated page.
/// For example, for page with portrait orientation and 90 degrees rotation destination with left=0, top=0 will point
/// to the bottom-left corner of visible part of page (target of the link will most likely be invisible since it's outside
/// of the page boundaries).</param>
/// <returns></returns>
public static XYZExplicitDestination CreateDestination(
    Page page,
    double left,
    double top,
    double zoom,
    bool considerRotation)
{
    var dest = new Point(left, top);

    // Without considerRotation, left and top are passed through as given, even on a rotated page.
    if (considerRotation)
    {
        dest = FitPointIntoPageSize(page, dest);
    }

    return new XYZExplicitDestination(page, dest.X, dest.Y, zoom);
}
        
/// <summary>
/// Creates XYZ explicit destination which points to top-left corner of visible page part
/// </summary>
/// <param name="page">The page.</param>
/// <param name="zoom">The zoom.</param>
/// <returns></returns>
public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
{
    var box = page.GetPageRect(true);
    // The top-left corner of the unrotated box is (0, height). Mapping it with rotation lands on
    // the visible top-left corner.
    return CreateDestination(page, 0, box.Height, zoom, true);
}
 
/// <summary>
/// Creates XYZ explicit destination to upper left corner.
/// </summary>
/// <param name="page">The page.</param>
/// <returns></returns>
public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
{
    // A zoom of 0, which PDF viewers take to mean keeping the current zoom.
    return CreateDestinationToUpperLeftCorner(page, 0);
    }
}
}
