/*
 * Sends a notification made of a name, a value node and a boolean flag.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal interface INotifier
{
    void Notify(string name, IValueNode value, bool flag);
}
