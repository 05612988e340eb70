/// <summary>
/// Represents a collection of document markup states.
/// </summary>
internal sealed class UserList : System.Collections.ObjectModel.Collection<DocumentMarkupState>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UserList"/> class.
    /// </summary>
    public UserList()
    {
    }
}
