/*
 * Declares script timer calls. setTimeout and setInterval take a handler, a delay and extra
 * arguments and return an integer id, which clearTimeout and clearInterval accept.
 */
using System.Dynamic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Level3)]
internal interface Timer
{
    [SvgElement("setTimeout")]

    int SetTimeout(object handler, int delay, object[] arguments);

    [SvgElement("clearTimeout")]

    void ClearTimeout(int id);

    [SvgElement("setInterval")]

    int SetInterval(object handler, int delay, object[] arguments);

    [SvgElement("clearInterval")]

    void ClearInterval(int id);
}
