using System.Collections;
using System.IO;
using System.Text;
using Aspose.Diagram.DigitalSignatures;
using System.Diagnostics;
namespace Aspose.Diagram.Vba
{
 /// <summary>
 /// Represents a VBA project in an Office Drawing file.
 /// </summary>
 public class VbaProject
 {
 /// <summary> forms </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal Hashtable FormTable;

  /// <summary>
  /// Holds the signature either as DER bytes or wrapped in the length-prefixed form; signatureIsRaw
  /// says which one, and null means the project is unsigned.
  /// </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private byte [] signatureData;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private bool signatureIsRaw;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private bool signatureStateFlag;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private bool signatureExtraFlag;
  /// <summary> Contains a raw data of project (for reading/writing purposes) </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal byte [] ProjectData;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal PasswordProtection Protection;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal ProjectInfoBlock InfoBlock;
  /// <summary>  CodePage </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal Encoding CodePageEncoding;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ProjectDescription;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ProjectName;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string HelpFileName;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string HelpTopicName;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ProjectDocString;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal int HelpContextId;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal int ProjectLcid;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal int ProjectLcidInvoke;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal short ProjectRevision;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ProjectConstants;
  /// <summary> Reference Collection </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal VbaProjectReferenceCollection ReferenceList;

  /// <summary> Diagram that contains VbaProject </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal Diagram Document;

  /// <summary> Project storage </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal PackageFolder ProjectStorage;

  // Using for lazy load
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string StreamName;

  /// <summary> is project loaded </summary>
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal bool IsLoaded;

  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ProjectHash;

  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal string ProjectHashSeed;

  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal byte StateFlags;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal byte [] CachedBytes;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal PairCollection ExtendedProperties;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  internal PairCollection ProjectProperties;
  [DebuggerBrowsable (DebuggerBrowsableState.Never)]
  private VbaModuleCollection modules;
  /// <summary>
  /// Initializes new instance of VbaProject class.
  /// </summary>
  /// <param name="doc">Document that contains VbaProject.</param>
  internal VbaProject (Diagram doc)
  {
   Document = doc;
   modules = new VbaModuleCollection (this);
   InitializeNew (doc);
  }

  /// <summary>
  /// Initializes new instance of VbaProject class.
  /// </summary>
  /// <param name="doc">Document that contains VbaProject.</param>
  internal VbaProject (Diagram doc, PackageFolder storage, string fileName)
  {
   Document = doc;
   modules = new VbaModuleCollection (this);
   ProjectStorage = storage;
   StreamName = fileName;
   // Bit 8 is the password flag, so a project read from storage starts with that flag set and the
   // other state bits clear.
   StateFlags = 8;
  }

  /// <summary>
  /// Returns raw data of digital signature.
  /// </summary>
  /// <returns>Raw data of digital signature.</returns>
  internal byte [] GetSignature ()
  {
   // An unsigned project yields null rather than an empty array, because IsSigned depends only on
   // signatureData.
   if (!IsSigned)
    return null;

   // The stored form is converted on the way out, so callers always get DER whatever form was set.
   if (signatureIsRaw == true)
    return ConvertToDer (signatureData);
   else
    return signatureData;
  }

  /// <summary>
  /// Sets raw data for digital signature in der format.
  /// </summary>
  internal void SetSignature (byte [] raw)
  {
   // Storing a new signature replaces the old one and records that it is in DER form.
   signatureData = raw;
   signatureIsRaw = false;
  }

  /// <summary>
  /// Returns raw data of digital signature in ood format.
  /// </summary>
  /// <returns>Digital stream </returns>
  internal byte [] GetRawSignature ()
  {
   if (!IsSigned)
    return null;

   // The stored form is converted on the way out, so callers always get the wrapped form whatever
   // form was set.
   if (signatureIsRaw == false)
    return ConvertToOod (signatureData);
   else
    return signatureData;
  }

  /// <summary>
  /// Sets raw data for digital signature.
  /// </summary>
  internal void SetRawSignature (byte [] oodRaw)
  {
   signatureData = oodRaw;
   signatureIsRaw = true;
  }

  /// <summary>
  /// Converts data from der format to oodformat.
  /// </summary>
  /// <param name="input">Data in der format.</param>
  /// <returns>Data in ood format.</returns>
  private static byte [] ConvertToOod (byte [] input)
  {
   // Output layout: a uint block size rounded up to a multiple of 4, the uint 8, the DER bytes,
   // then zero padding. For example, 10 input bytes give a block size of 12, two padding bytes and
   // 26 bytes in all.
   BinaryWriter writer;
   int rest;
   MemoryStream stream = new MemoryStream ();
   writer = new BinaryWriter (stream);
   int blockSize, i;
   int size = input.Length;
   rest = size % 4;
   blockSize = size;
   if (rest > 0)
    blockSize += (4 - rest);
   writer.Write ((uint)blockSize);
   // This value matches the 8-byte header that ConvertToDer skips.
   writer.Write (8u);
   writer.Write (input, 0, input.Length);
   if (rest > 0) {
    for (i = 0; i < (4 - rest); ++i) {
     writer.Write ((byte) 0);
    }
   }

   byte [] output = stream.ToArray ();
   stream.Close ();
   return output;
  }

  /// <summary>
  /// Converts data from ood to der format.
  /// </summary>
  /// <param name="input">Data in ood format.</param>
  /// <returns>Data in der format.</returns>
  private static byte [] ConvertToDer (byte [] input)
  {
   // Drops the 8-byte header and keeps any trailing padding. Input shorter than 8 bytes gives a
   // negative size and the array allocation throws.
   byte [] output = new byte [input.Length - 8];
   for (int i = 0; (i + 8) < input.Length; ++i) {
    output [i] = input [i + 8];
   }
   return output;
  }

  /// <summary>
  /// Gets or sets the name of the VBA Project.
  /// </summary>
  /// <value>The name of the VBA Project.</value>
  public string Name {
   get {
    return ProjectName;
   }
   set {
    ProjectName = value;
   }
  }

  /// <summary>
  /// Gets a value that indicates if the VBA project is signed.
  /// </summary>
  /// <value><see langword="True"/> if project is signed.</value>
  public bool IsSigned {
   get {
    return null != signatureData;
   }
  }

  /// <summary>
  /// Defaults for a project created in memory: it counts as loaded, so it is never lazily read from
  /// storage, and it uses code page 1252 until told otherwise.
  /// </summary>
  private void InitializeNew (Diagram doc)
  {
   IsLoaded = true;
   CodePageEncoding = Encoding.GetEncoding (1252);
   ProjectHash = StringTable.GetString2 (-231302380);
   this.ProjectName = StringTable.GetString2 (-231302199);
   ProjectHashSeed = StringTable.GetString2 (-231302182);
   // Starts with only the password flag set, the same as a project read from storage.
   StateFlags = 8;
   GetProjectProperties ().Add (StringTable.GetString2 (-231302230), StringTable.GetString2 (-231302213));
  }

  internal bool HasVisibilityFlag ()
  {
   return (StateFlags & 1) != 0;
  }

  internal void SetVisibilityFlag (bool isWindowsKind)
  {
   // Bits 1, 2 and 4 each have a setter that clears only its own bit: 254, 253 and 251 are 0xFF
   // with that one bit removed.
   if (isWindowsKind)
    StateFlags |= 1;
   else
    StateFlags &= 254;
  }

  internal bool HasViewingLockFlag ()
  {
   return (StateFlags & 2) != 0;
  }

  internal void SetViewingLockFlag (bool locked)
  {
   if (locked)
    StateFlags |= 2;
   else
    StateFlags &= 253;
  }

  internal bool HasProtectionFlag ()
  {
   return (StateFlags & 4) != 0;
  }

  internal void SetProtectionFlag (bool b)
  {
   if (b)
    StateFlags |= 4;
   else
    StateFlags &= 251;
  }

  /// <summary>
  /// The argument is ignored; any call drops the cached bytes.
  /// </summary>
  internal void ClearCachedBytes (string s)
  {
   CachedBytes = null;
  }

  /// <summary>
  /// Gets flag netProtection of VBA project.
  /// </summary>
  /// <value><see langword="True"/> if the VBA project is protected.</value>
  public bool IsProtected {
   get {
    return HasProtectionFlag ();
   }
  }

  /// <summary>
  /// Sets visibility and locking state and password for VBA project for initial viewing.
  /// </summary>
  /// <param name="islockedForViewing">If set to false, protect that VBA project data
  /// can be viewed when the workbook containing the project is opened, but the VBA
  /// project user can't make any changes without the password.
  /// If set to true, same as for false and additoinally VBA project data can't be viewed
  /// during the workbook opening (without the password).</param>
  /// <param name="password">Password.</param>
  public void Protect (bool islockedForViewing, string password)
  {
   // An empty or null password removes protection. The mask 8 keeps only the password bit, so the
   // visibility, lock and protection bits are all cleared.
   if (string.IsNullOrEmpty (password)) {
    Protection = null;
    StateFlags &= 8;
    // Forcing false makes SetPasswordFlag set bit 8 and leave the protection bit cleared.
    islockedForViewing = false;
    this.ProjectHash = StringTable.GetString2 (-231302380);
   } else {
    Protection = new PasswordProtection (password, CodePageEncoding);
    this.SetProtectionFlag (true);
    this.ProjectHash = StringTable.GetString2 (-231302529);
   }
   // Locking for viewing clears bit 8, and SetPasswordFlag then sets the protection bit again.
   this.SetPasswordFlag (!islockedForViewing);
  }

  internal bool HasPasswordFlag ()
  {
   return (StateFlags & 8) != 0;
  }

  internal void SetPasswordFlag (bool b)
  {
   if (b) {
    StateFlags |= 8;
   } else {
    // 247 clears bit 8. Clearing it always also sets the protection flag.
    StateFlags &= 247;
    this.SetProtectionFlag (true);
   }
  }

  /// <summary>
  /// Only loaded projects copy their contents; an unloaded copy shares the source storage and
  /// stream name and loads them later.
  /// </summary>
  internal void CopyFrom (VbaProject p)
  {
   ProjectStorage = p.ProjectStorage;
   StreamName = p.StreamName;
   IsLoaded = p.IsLoaded;
   if (IsLoaded) {
    InfoBlock = p.InfoBlock;
    Protection = p.Protection;
    CodePageEncoding = p.CodePageEncoding;
    ProjectName = p.ProjectName;
    HelpFileName = p.HelpFileName;
    HelpTopicName = p.HelpTopicName;
    ProjectDocString = p.ProjectDocString;
    HelpContextId = p.HelpContextId;
    ProjectLcid = p.ProjectLcid;
    ProjectLcidInvoke = p.ProjectLcidInvoke;
    ProjectRevision = p.ProjectRevision;
    ProjectConstants = p.ProjectConstants;
    // References are rebuilt as element copies, so the two projects never share a reference list.
    ReferenceList = null;
    if (p.ReferenceList != null)
     References.AddReferences (p.ReferenceList);
    GetProjectProperties ().AppendAll (p.GetProjectProperties ());
    ProjectDescription = p.ProjectDescription;
    ProjectHash = p.ProjectHash;
    StateFlags = p.StateFlags;
    CachedBytes = p.CachedBytes;
    // Modules are cloned one by one into a new collection owned by this project. When the source
    // has no module collection, the current modules are kept.
    if (p.modules != null) {
     modules = new VbaModuleCollection (this);
     for (int i = 0; i < p.Modules.Count; i++) {
      VbaModule src = p.Modules[i];
      VbaModule dst = new VbaModule (this);
      dst.CopyFrom (src);
      Modules.InsertModule (dst);
     }
    }
   }
  }

  /// <summary>
  /// Sign the project with a digital signature via a DigitalSignature instance.
  /// </summary>
  /// <param name="digitalSignature">The digital signature.</param>
  /// <remarks>To remove a digital signature set <see langword="null"/> to the <paramref name="digitalSignature"/> parameter.</remarks>
  public void Sign (Aspose.Diagram.DigitalSignatures.DigitalSignature digitalSignature)
  {
   // A null signature removes any existing signature and returns.
   if (null == digitalSignature) {
    signatureData = null;
    return;
   }

   DigitalSignatureCollection signInfo = new DigitalSignatureCollection ();
   signInfo.Add (digitalSignature);
   ApplySignatures (signInfo);
  }

  internal void ApplySignatures (DigitalSignatureCollection signInfo)
  {
   SignatureBuilder dsm = new SignatureBuilder (signInfo);
   SetSignature (dsm.Build (this));
   // Both flags are reset on every new signature.
   signatureStateFlag = false;
   signatureExtraFlag = false;
  }

  internal Stream OpenStreamByName (string storageName)
  {
   // Returns null when the package has no VBA part or when the entry is missing.
   if (Document.Package != null && Document.Package.VbaPart != null) {
    byte [] content = DiagramHelpers.ReadEntryBytes (Document.Package.VbaPart.Archive, storageName);
    if (content != null)
     return new MemoryStream (content);
   }
   return null;
  }

  /// <summary>
  /// Preload data.
  /// </summary>
  internal void LoadProject ()
  {
   // Loading happens once. When no storage was given, it is read from the named stream in the
   // package.
   if (IsLoaded)
    return;
   PackageFolder project = this.ProjectStorage;
   if (project == null) {
    Stream stream = this.OpenStreamByName (this.StreamName);
    // If the stream is null, it is passed on to the CompoundDocument constructor as it is.
    CompoundDocument cfile = new CompoundDocument (stream);
    project = this.ProjectStorage = cfile.GetRootStorage ();
   }
   ProjectRepairer reader = new ProjectRepairer (this, project);
   reader.Repair ();
   IsLoaded = true;
  }

  /// <summary>
  /// Without a target document, the project is serialized into a new stream positioned at 0. With a
  /// target, the project storage is attached to that document's root and null is returned.
  /// </summary>
  internal Stream ExportProjectStream (CompoundDocument cfile)
  {
   PackageFolder project = ProjectStorage;
   // A loaded project that has no storage gets a new, empty folder for the writer to fill.
   if (IsLoaded && project == null) {
    project = new PackageFolder ();
   }
   if (cfile == null) {
    if (IsLoaded) {
     VbaProjectWriter writer = new VbaProjectWriter (this, project);
     writer.WriteProjectStreams ();
     cfile = new CompoundDocument (project);
    } else {
     // reuse existing
     if (this.StreamName != null)
      return this.OpenStreamByName (StreamName);
     // An unloaded project with no stream name is rewritten from its existing storage.
     cfile = new CompoundDocument (project);
    }
    if (cfile != null) {
     MemoryStream stream = new MemoryStream ();
     cfile.WriteTo (stream);
     stream.Position = 0;
     return stream;
    }
    return null;
   } else {
    // A loaded project is written out again. An unloaded project is copied from its original
    // stream without being parsed.
    if (IsLoaded) {
     VbaProjectWriter writer = new VbaProjectWriter (this, project);
     writer.WriteProjectStreams ();
    } else if (this.StreamName != null) {
     // reuse existing
     Stream stream = this.OpenStreamByName (this.StreamName);
     if (stream != null) {
      CompoundDocument cf = new CompoundDocument (stream);
      project = cf.GetRootStorage ();
     }
    }
    if (project != null) {
     cfile.GetRootStorage () [StringTable.GetString2 (-231302612)] = project;
    }
   }
   return null;
  }

  internal PairCollection GetExtendedProperties ()
  {
   if (ExtendedProperties == null)
    ExtendedProperties = new PairCollection ();
   return ExtendedProperties;
  }

  internal PairCollection GetProjectProperties ()
  {
   if (ProjectProperties == null)
    ProjectProperties = new PairCollection ();
   return ProjectProperties;
  }

  /// <summary> Gets the collection of modules of this VBA project.</summary>
  /// <value>Collection of modules.</value>
  public VbaModuleCollection Modules {
   get {
    return modules;
   }
  }

  /// <summary>
  /// Gets the collection of VBA project references.
  /// </summary>
  /// <value>Collection of VBA project references.</value>
  public VbaProjectReferenceCollection References {
   get {
    // Created on first access, so reading References always gives a non-null collection.
    if (ReferenceList == null) {
     ReferenceList = new VbaProjectReferenceCollection (this);
    }
    return ReferenceList;
   }
  }

  /// <summary> Validates the specified password. </summary>
  /// <param name="password">The password.</param>
  /// <returns><see langword="True"/> if specified password is valid.</returns>
  public bool ValidatePassword (string password)
  {
   // Protection is null when no password has been set.
   return Protection.Validate (password);
  }

  /// <summary>
  /// Copies a module from one name to another.
  /// </summary>
  /// <param name="srcName">The source module's name.</param>
  /// <param name="dstName">The destination module's name.</param>
  internal void RenameModule (string srcName, string dstName)
  {
   // Does nothing on an unloaded project. If the destination name already exists, that module is
   // overwritten in place and keeps its name.
   if (!IsLoaded)
    return;
   VbaModule src = modules [srcName];
   VbaModule dst = modules [dstName];
   // copy existing
   if (dst != null) {
    dst.CopyFrom (src);
    return;
   }
   dst = new VbaModule (this);
   dst.CopyFrom (src);
   // The copy takes the new name for both the module and its stream, so it does not collide with
   // the source stream.
   dst.ModuleName = dstName;
   dst.StreamName = dstName;
   modules.InsertModule (dst);
  }
 }
}
