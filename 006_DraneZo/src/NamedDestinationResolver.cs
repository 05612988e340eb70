/// <summary>
/// Turns a GroupElement2 link whose target reads file#destination into an ActionReader aimed at a
/// page index. The file part must occur, ignoring case, inside a NamedDestination3's cgdp(), and
/// that entry's cgdr() must index an existing box. Without a destination part the first such page
/// wins; otherwise FindElement must find the name in that page's element tree. If no page qualifies
/// the element is left unchanged.
/// </summary>
internal sealed class NamedDestinationResolver : ElementVisitor
{
    private readonly System.Collections.Generic.List<ResizableBox> boxes;
    private readonly System.Collections.Generic.List<NamedDestination3> destinations;
    public NamedDestinationResolver(System.Collections.Generic.List<ResizableBox> boxes, System.Collections.Generic.List<NamedDestination3> destinations)
    {
        this.boxes = boxes;
        this.destinations = destinations;
    }

    public override void ResolveNamedDestination(GroupElement2 element)
    {
        if (element.__n3fa2279ce681031dc3ea2935() == null || string.IsNullOrEmpty(element.__n3fa2279ce681031dc3ea2935().bykr()))
        {
            return;
        }
        string target = element.__n3fa2279ce681031dc3ea2935().bykr();
        char[] separators = new char[1];
        separators[0] = '#';
        // RemoveEmptyEntries means "#intro" yields the single part "intro", used as the file name,
        // and a string of only '#' yields no parts.
        string[] parts = target.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 1)
        {
            return;
        }
        string fileName = parts[0];
        // Only exactly two parts give a destination: "report.pdf#intro" gives "intro", while
        // "a#b#c" is treated as a file-only link to "a".
        string destinationName = parts.Length == 2 ? parts[1] : string.Empty;
        Element4 found;
        System.Nullable<int> pageIndex = default(System.Nullable<int>);
        for (int index = 0; index < destinations.Count; index++)
        {
            // The second test keeps cgdr() within boxes before it is used as an index.
            if (destinations[index].cgdp().IndexOf(fileName, System.StringComparison.InvariantCultureIgnoreCase) != -1 && boxes.Count - 1 >= destinations[index].cgdr())
            {
                if (string.IsNullOrEmpty(destinationName))
                {
                    pageIndex = new System.Nullable<int>(destinations[index].cgdr());
                    break;
                }
                found = FindElement(destinationName, boxes[destinations[index].cgdr()]);
                if (found != null)
                {
                    pageIndex = new System.Nullable<int>(destinations[index].cgdr());
                    break;
                }
            }
        }
        if (!pageIndex.HasValue)
        {
            return;
        }
        element.__n7f5b3afa90f4f130284eaccd(new ActionReader(element.__n3fa2279ce681031dc3ea2935().bykp(), pageIndex.Value));
    }

    /// <summary>
    /// Pre-order depth-first search comparing ctbi() without case: the element is tested before its
    /// children, the first match in child order is returned, and non-containers end the branch.
    /// </summary>
    private Element4 FindElement(string name, Element4 element)
    {
        if (element.ctbi().Equals(name, System.StringComparison.InvariantCultureIgnoreCase))
        {
            return element;
        }
        Container3 container = element as Container3;
        if (container == null)
        {
            return null;
        }
        Element4 result = null;
        for (int index = 0; index < container.__n64eb089132e564ee1e3fe61e(); index++)
        {
            result = FindElement(name, container[index]);
            if (result != null)
            {
                break;
            }
        }
        return result;
    }
}
