/// <summary>
/// Low-priority, COM-visible holder exposing a read-only DocumentFragmentBase as its Content.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal interface IContentHolder {
    DocumentFragmentBase Content {
        get;
    }

}
