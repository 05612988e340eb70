/*
 * Document node that exposes a cursor, an accept state and a settable path.
 */
namespace DraneZo
{
    internal interface IDocumentSession : IDocumentNode2
    {
        abdx GetCursor();
        AcceptTarget GetState();
        string GetPath();
        void SetPath(string path);
    }
}
