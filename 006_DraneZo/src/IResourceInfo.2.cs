/*
 * Script-visible resource description that gives a title, path, name, size and kind and opens a
 * content stream. Scale and Offset each map a float value to another float.
 */
using System.IO;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
interface IResourceInfo {
  string Title();
  string Path();
  string Name();
  Stream GetStream();
  float Size();
  StyleInfo Kind();
  float Scale(float value);
  float Offset(float value);
}
