/*
 * Creates amj objects from an sac source, optionally with a queue, a context and a name.
 */
namespace DraneZo
{
    internal interface IObjectFactory
    {
        amj Create(sac source);
        amj Create(sac source, WorkQueue queue);
        amj Create(quz context, string name, sac source, WorkQueue queue);
    }
}
