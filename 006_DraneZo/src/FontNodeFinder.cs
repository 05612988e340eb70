/*
 * Finds a configuration node by name for subclasses that supply a key prefix. FindNode goes from
 * the host's settings root to the child named by the prefix plus a fixed suffix. It then scans
 * that child's children named by the prefix and returns the first whose attribute equals the name.
 * It returns null when nothing matches or when there is no root.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal abstract class FontNodeFinder
{
  protected ColorValue4 host;
  /// <summary>
  /// Looked up once and shared by every subclass instance.
  /// </summary>
  private static string attributeName = StringTable5.Lookup(-844768661);
  public abstract string GetKeyPrefix();
  
  public FontNodeFinder(ColorValue4 host)
  {
    this.host = host;
  }
  
  protected IConfigNode FindNode(string name)
  {
    IConfigNode root = host.GetSettings().GetRoot();
    if (root == null)
    {
      return null;
    }
    IConfigNode found = null;
    string prefix = this.GetKeyPrefix();
    foreach (IConfigNode node in root.GetChild(prefix + StringTable5.Lookup(-844883802)).GetChildren(prefix))
    {
      try
      {
        if (node.GetAttribute(FontNodeFinder.attributeName).Equals(name))
        {
          found = node;
          break;
        }
      }
      catch (System.Exception ex)
      {
        throw ex;
      }
    }
    return found;
  }
}
