using System;
using System.Diagnostics;

namespace Aspose.Diagram.Vba
{
 /// <summary>
 /// Represents a VBA project reference.
 /// </summary>
 public class VbaProjectReference
 {
 /// <summary>   ReferenceRecord type </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal VbaProjectReferenceType ReferenceTypeValue;

 /// <summary>   Name </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ReferenceName;
 /// <summary>   Libid </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ReferenceLibid;
 /// <summary>   LibidTwiddled </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ReferenceTwiddledLibid;
 /// <summary>   LibidExtended </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ReferenceExtendedLibid;
 /// <summary>   Guid </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal byte [] ReferenceGuid;
 /// <summary>   Cookie </summary>
 [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal int ReferenceCookie;

 /// <summary>
 /// Initializes a new instance of the VbaProjectReference class.
 /// </summary>
 internal VbaProjectReference ()
 {
 }

 /// <summary>
 /// Initializes a new instance of the VbaProjectReference class.
 /// </summary>
 /// <param name="type">VBA reference type.</param>
 /// <param name="name">VBA reference name.</param>
 /// <param name="libid">LIBID for the referenced object.</param>
 /// <param name="twiddledlibid">Twiddled LIBID.</param>
 /// <param name="extendedLibid">Extended LIBID.</param>
 internal VbaProjectReference (VbaProjectReferenceType type, string name, string libid, string twiddledlibid, string extendedLibid)
 {
  // The GUID and cookie are left at their defaults; only control references get them, in the
  // collection.
  ReferenceTypeValue = type;
  ReferenceName = name;
  ReferenceLibid = libid;
  ReferenceTwiddledLibid = twiddledlibid;
  ReferenceExtendedLibid = extendedLibid;
 }

 /// <summary>
 /// Copies the members from an existing collection item.
 /// </summary>
 /// <param name="element">Existing element whose members will be copied.</param>
 internal void CopyFrom (VbaProjectReference element)
 {
  ReferenceTypeValue = element.ReferenceTypeValue;
  ReferenceName = element.ReferenceName;
  ReferenceLibid = element.ReferenceLibid;
  ReferenceTwiddledLibid = element.ReferenceTwiddledLibid;
  ReferenceExtendedLibid = element.ReferenceExtendedLibid;
  // The GUID array reference is shared with the source element, not duplicated.
  ReferenceGuid = element.ReferenceGuid;
  ReferenceCookie = element.ReferenceCookie;
 }

 /// <summary>
 /// Gets the type of VbaProjectReference.
 /// </summary>
 /// <value>The type of VbaProjectReference.</value>
 public VbaProjectReferenceType Type
 {
  get {
   return ReferenceTypeValue;
  }
 }

 /// <summary>
 /// Gets or sets the name of the item.
 /// </summary>
 /// <value>The name of the item.</value>
 public string Name
 {
  get {
   return ReferenceName;
  }
  set {
   ReferenceName = value;
  }
 }

 /// <summary>
 /// Gets or sets the LIBID for the referenced type library.
 /// </summary>
 /// <value>The LIBID for the referenced type library.</value>
 public string Libid
 {
  get {
   return ReferenceLibid;
  }
  set {
   ReferenceLibid = value;
  }
 }

 /// <summary>
 /// Gets or sets the twiddled LIBID.
 /// </summary>
 /// <value>Twiddled LIBID</value>
 public string Twiddledlibid
 {
  get {
   return ReferenceTwiddledLibid;
  }
  set {
   ReferenceTwiddledLibid = value;
  }
 }

 /// <summary>
 /// Gets or sets ExtendedLibid.
 /// </summary>
 /// <value>Extended LIBID.</value>
 public string ExtendedLibid
 {
  get {
   return ReferenceExtendedLibid;
  }
  set {
   ReferenceExtendedLibid = value;
  }
 }

 /// <summary>
 /// Gets or sets RelativeLibid.
 /// </summary>
 /// <value> Relative library id</value>
 public string RelativeLibid
 {
  // Reads and writes the same field as Twiddledlibid. A project reference keeps its relative LIBID
  // there.
  get {
   return ReferenceTwiddledLibid;
  }
  set {
   ReferenceTwiddledLibid = value;
  }
 }
 }
}
