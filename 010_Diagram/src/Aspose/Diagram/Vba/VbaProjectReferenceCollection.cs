using System;
using System.Diagnostics;

namespace Aspose.Diagram.Vba
{
 /// <summary>
 /// Represents a collection of VBA project references.
 /// </summary>
 public class VbaProjectReferenceCollection : System.Collections.CollectionBase
 {
 /// <summary> vba project </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private VbaProject project;
  /// <summary>
  /// Initializes a new instance of the ReferenceCollection class.
  /// </summary>
  /// <param name="vba">The VBA project that the reference belongs to</param>
  internal VbaProjectReferenceCollection (VbaProject vba)
  {
   project = vba;
  }

  /// <summary>
  /// Gets the indexed member of the collection.
  /// </summary>
  public VbaProjectReference this [int i]
  {
   get {
    return (VbaProjectReference) InnerList [i];
   }
  }

  /// <summary>
  /// Adds a reference to the collection.
  /// </summary>
  internal void AddReference (VbaProjectReference element)
  {
   InnerList.Add (element);
  }

  /// <summary>
  /// Compiles a reference to registered object library.
  /// </summary>
  /// <param name="name"> The name of the reference.</param>
  /// <param name="libid">LIBID for the referenced object library. </param>
  public int AddRegisteredReference (string name, string libid)
  {
   // Returns the index of the new element, which is the last position in the list.
   VbaProjectReference element = new VbaProjectReference (VbaProjectReferenceType.Registered, name, libid, null, null);
   InnerList.Add (element);
   return InnerList.Count - 1;
  }

  /// <summary>
  /// Compiles a reference to another VBA project in the same host application.
  /// </summary>
  /// <param name="name"> The name of the reference.</param>
  /// <param name="libid">LIBID for the referenced object library. </param>
  public int AddControlRefrernce (string name, string libid, string twiddledlibid, string extendedLibid)
  {
   VbaProjectReference element = new VbaProjectReference (VbaProjectReferenceType.Control, name, libid, twiddledlibid, extendedLibid);
   InnerList.Add (element);
   // The GUID is created new for every control reference, and the cookie is set to its index in
   // the list.
   element.ReferenceGuid = Guid.NewGuid ().ToByteArray ();
   element.ReferenceCookie = InnerList.Count - 1;
   return InnerList.Count - 1;
  }

  /// <summary>
  /// Compiles a reference to another VBA project.
  /// </summary>
  /// <param name="name"> The name of the reference.</param>
  /// <param name="absoluteLibid">LIBID for the referenced object library. </param>
  /// <param name="relativeLibid">LIBID for the original object library. </param>
  public int AddProjectRefrernce (string name, string absoluteLibid, string relativeLibid)
  {
   VbaProjectReference element = new VbaProjectReference (VbaProjectReferenceType.Project, name, absoluteLibid, relativeLibid, null);
   InnerList.Add (element);
   return InnerList.Count - 1;
  }

  internal void AddReferences (VbaProjectReferenceCollection src)
  {
   // Each element is copied so that the two collections do not share reference objects.
   foreach (VbaProjectReference element in src) {
    VbaProjectReference element2 = new VbaProjectReference ();
    element2.CopyFrom (element);
    InnerList.Add (element2);
   }
  }
 }
}
