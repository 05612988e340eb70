/// <summary>
/// Read-only contract of seven getters: four return strings for title, subject, contents and
/// author, and the others return a destination, a border and a popup flag.
/// </summary>
internal interface IAnnotationInfo
{
    cmh GetDestination();

    bool HasPopup();

    string GetTitle();

    rhd GetBorder();

    string GetSubject();

    string GetContents();

    string GetAuthor();
}
