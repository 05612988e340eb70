/*
 * A single query that reports availability as a bool.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal interface IAvailability
{
    bool IsAvailable();
}
