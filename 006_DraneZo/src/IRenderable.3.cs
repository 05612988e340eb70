/*
 * Item collection and XML node holder that can report whether it is visible.
 */
using System.Security.Cryptography;

internal interface IRenderable : IItemCollection, IXmlNodeHolder
{
  bool IsVisible();
}
