/// <summary>
/// Extension method that clamps the four Thickness values a LayoutBox exposes through getX, getY,
/// getZ and getT. Only a thickness whose isValid() returns false is touched. In it, the first
/// component is compared with the box width and the second with the height. The four blocks differ
/// only in their accessors, and each reads and writes only its own thickness.
/// </summary>
internal static class SizeClamping
{
    public static void ClampBorders(this LayoutBox state)
    {
        Thickness x = state.getX();
        // A thickness that reports valid is left as it is.
        if (!x.isValid())
        {
            x = state.getX();
            Channel xComponent = x.getX();
            x = state.getX();
            Channel yComponent = x.getY();
            // The test c > width - c is the same as 2c > width. With a width of 100, a component
            // of 70 gives 70 > 30 and becomes 50, while 40 gives 40 > 60 and stays 40.
            if (xComponent > (state.getWidth() - xComponent))
            {
                xComponent = state.getWidth() / (Channel)2;
            }
            if (yComponent > (state.getHeight() - yComponent))
            {
                yComponent = state.getHeight() / (Channel)2;
            }
            Channel tempX = xComponent;
            x = state.getX();
            // The setter runs only when at least one component changed, so a thickness with no
            // oversized component keeps its original object.
            if (tempX != x.getX() || yComponent != x.getY())
            {
                state.setX(new Thickness(xComponent, yComponent));
            }
        }
        // Same clamping for the second thickness.
        x = state.getY();
        if (!x.isValid())
        {
            x = state.getY();
            Channel xComponent = x.getX();
            x = state.getY();
            Channel yComponent = x.getY();
            if (xComponent > (state.getWidth() - xComponent))
            {
                xComponent = state.getWidth() / (Channel)2;
            }
            if (yComponent > (state.getHeight() - yComponent))
            {
                yComponent = state.getHeight() / (Channel)2;
            }
            Channel tempX = xComponent;
            x = state.getY();
            if (tempX != x.getX() || yComponent != x.getY())
            {
                state.setY(new Thickness(xComponent, yComponent));
            }
        }
        // Same clamping for the third thickness.
        x = state.getZ();
        if (!x.isValid())
        {
            x = state.getZ();
            Channel xComponent = x.getX();
            x = state.getZ();
            Channel yComponent = x.getY();
            if (xComponent > (state.getWidth() - xComponent))
            {
                xComponent = state.getWidth() / (Channel)2;
            }
            if (yComponent > (state.getHeight() - yComponent))
            {
                yComponent = state.getHeight() / (Channel)2;
            }
            Channel tempX = xComponent;
            x = state.getZ();
            if (tempX != x.getX() || yComponent != x.getY())
            {
                state.setZ(new Thickness(xComponent, yComponent));
            }
        }
        // Same clamping for the fourth thickness, with the same width and height tests.
        x = state.getT();
        if (!x.isValid())
        {
            x = state.getT();
            Channel xe = x.getX();
            x = state.getT();
            Channel ye = x.getY();
            if (xe > (state.getWidth() - xe))
            {
                xe = state.getWidth() / (Channel)2;
            }
            if (ye > (state.getHeight() - ye))
            {
                ye = state.getHeight() / (Channel)2;
            }
            Channel tempX = xe;
            x = state.getT();
            if (tempX != x.getX() || ye != x.getY())
            {
                state.setT(new Thickness(xe, ye));
            }
        }
    }
}
