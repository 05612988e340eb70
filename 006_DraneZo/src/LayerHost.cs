/*
 * An element with a render callback that receives image settings, and a cache mode that starts as
 * Auto. Neither field has logic here.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal sealed class LayerHost : BaseElement
{
  public LayerHost.RenderCallback Callback;
  public CacheMode Priority = CacheMode.Auto;
  
  public LayerHost(MarkupVersion version)
    : base(version)
  {
    
  }
  
  public delegate void RenderCallback(ImageSettings2 settings);
}
