/*
 * Converts ContentArgument values to and from a token-based text form, with every low-level read
 * and write going through the IBinaryStorage given to the constructor. Serialize switches on the
 * value's kind and writes scalars directly. It recurses into arrays and dictionaries, and each
 * container's storage call at the end runs in a finally block. Deserialize reads the current token
 * type, builds the matching ContentArgument and recurses for containers. GetTokenType maps value
 * kinds to token types so Serialize can decide whether to write a space before the next element.
 */
using System.Collections.Generic;

internal sealed class JsonNodeCodec : IValueSerializer {
 private readonly IBinaryStorage storage;
 internal JsonNodeCodec ( IBinaryStorage storage ) {
  this.storage = storage;
 }
 /// <summary>
 /// Shared instance bound to the storage from Defaults; other instances can be built with their own
 /// storage.
 /// </summary>
 internal static readonly IValueSerializer Instance = new JsonNodeCodec ( Defaults.fbxl );
 public void Serialize ( IBinaryWriter2 writer , ContentArgument argument , IChildCollection children ) {
  switch ( argument . gklt )
  {
  case JsonTokenType . Array :
  try {
   storage . GetPosition ( writer ) ;
   ContentArgument [ ] items = argument . gkmc ( ) ;
   if ( items != null ) {
    // Before each element, a single space is written when storage.CompareRange returns true for
    // the element's token type and two values taken from the writer's buffer.
    for ( int index = 0 ; index < items . Length ; index ++ ) { ContentArgument item = items [ index ] ; if ( storage . CompareRange ( GetTokenType ( item ) , writer . GetBuffer ( ) . __n45f5301854399713957cbbbc ( ) , writer . GetBuffer ( ) . __nf2a413ab41b50c61b29bf27a ( ) ) ) writer . Write ( ' ' ) ; Serialize ( writer , item , children ) ; }
   }
  } finally {
   storage . Flush ( writer ) ;
  }
   return ;
  case JsonTokenType . Boolean :
   storage . WriteBoolean ( writer , argument . gkmd ( ) ) ;
   return ;
  case JsonTokenType . Dictionary :
  try {
   storage . GetCapacity ( writer ) ;
   Dictionary < string , ContentArgument > entries = argument . gkmf ( ) ;
    // When entries is non-null, the return inside the try still runs the finally below. Keys are
    // written in the dictionary's enumeration order, each followed by its recursively serialized
    // value.
    if ( entries != null ) {  foreach ( string key in entries . Keys ) {
 // Name is passed as the preceding token type here because a key was just written.
 storage . WriteName ( writer , key ) ; if ( storage . CompareRange ( GetTokenType ( entries [ key ] ) , PdfTokenType . Name , writer . GetBuffer ( ) . __nf2a413ab41b50c61b29bf27a ( ) ) ) writer . Write ( ' ' ) ; Serialize ( writer , entries [ key ] , children ) ;
    } return ; } } finally {
   storage . __na9568b7c159f3648dfed58c5 ( writer ) ;
  }
   return ;
  case JsonTokenType . Integer :
   // The kind-specific getter's result is cast to long before writing.
   storage . WriteInt64 ( writer , ( long ) argument . gkmh ( ) ) ; return ;
  case JsonTokenType . Name :
   storage . WriteName ( writer , argument . gkmg ( ) ) ; return ;
  case JsonTokenType . Null :
   // Null reads nothing from the argument; only the storage call is made.
   storage . GetLength ( writer ) ; return ;
  case JsonTokenType . Double :
   storage . WriteDouble ( writer , argument . gkmi ( ) ) ; return ;
  case JsonTokenType . String :
   // String leaves the switch and is written by the owner-based code below. None and unknown kinds
   // write nothing.
   break ;
  case JsonTokenType . None :
   return ;
  default :
   return ;
  }
  // Encryption settings are taken from children only when PdfObjectHelper.cjvk is true for the
  // writer's buffer; otherwise null is passed.
  OwnerRef owner = argument . gkmk ( ) ;  IEncryptionSettings encryption = PdfObjectHelper . cjvk ( writer . GetBuffer ( ) ) ? children . __n6fc5e8a2936591304c60ea23 ( ) : null ;
  storage . Open ( writer , owner . csvk , owner . csvl , false , encryption , owner . csvn , owner . csvo ) ;
 }
 /// <summary>
 /// Returns null for Object, Stream and unknown tokens, and default(ContentArgument) for Null. The
 /// loop repeats only after a comment has been consumed.
 /// </summary>
 public ContentArgument? Deserialize ( ITextStreamReader reader ) {
  while ( true ) {
   switch ( reader . GetInfo ( ) . __n94f691c2f3057eea9a27d886 ( ) ) {
   case PdfTokenType . Boolean :
    return new ContentArgument ( storage . __ncb5fdaf0d01ff5badb4bf844 ( reader ) ) ;
   case PdfTokenType . Array : {
    try {  List < ContentArgument > items = new List < ContentArgument > ( ) ; storage . Rewind ( reader ) ; reader . SkipWhitespace ( ) ; bool closed = false ;
     while ( ! closed ) {
      // Reading stops once the next non-whitespace character is ']'. On a None token, one
      // character is consumed so the loop advances. Items for which Deserialize returns null are
      // dropped.
      PdfTokenType tokenType = reader . GetInfo ( ) . __n94f691c2f3057eea9a27d886 ( ) ; if ( tokenType != PdfTokenType . None ) { ContentArgument? item = Deserialize ( reader ) ; if ( item . HasValue )  items . Add ( item . Value ) ; } reader . SkipWhitespace ( ) ; closed = reader . PeekChar ( ) == ']' ; if ( tokenType == PdfTokenType . None && ! closed )  reader . ReadCharacter ( ) ; }
     return new ContentArgument ( items . ToArray ( ) ) ;
    } finally {  storage . Reset ( reader ) ; } }
   case PdfTokenType . Dictionary : {
    // Pairs are read until the token type is None. A repeated key makes Dictionary.Add throw, and
    // Rollback still runs.
    try {  Dictionary < string , ContentArgument > entries = new Dictionary < string , ContentArgument > ( ) ; storage . Commit ( reader ) ;  while ( reader . GetInfo ( ) . __n94f691c2f3057eea9a27d886 ( ) != PdfTokenType . None ) { string key = storage . ReadName ( reader ) ; reader . SkipWhitespace ( ) ; ContentArgument? value = Deserialize ( reader ) ; if ( value . HasValue )  entries . Add ( key , value . Value ) ; reader . SkipWhitespace ( ) ; }  return new ContentArgument ( entries ) ; } finally {  storage . Rollback ( reader ) ; } }
   case PdfTokenType . Number : {
    // When ckfn is false, the int cast truncates toward zero, so -2.7 becomes -2.
    double number = storage . ReadDouble ( reader ) ;  return AnnotationFactory . ckfn ( number ) ? new ContentArgument ( number ) : new ContentArgument ( ( int ) number ) ; }
   case PdfTokenType . Null :
    storage . Skip ( reader ) ;  return default ( ContentArgument ) ;
   case PdfTokenType . String : {
    // Exchange starts from an empty text and a false flag. Its third output is discarded, and the
    // result is wrapped in an OwnerRef whose remaining fields are null.
    string raw = storage . ReadUnicode ( reader ) ; string text = string . Empty ; bool flag = false ;   storage . Exchange ( raw , ref text , out string ignored , ref flag ) ;  return new ContentArgument ( new OwnerRef ( text , flag , null , null , null ) ) ; }
   case PdfTokenType . Name :
    return new ContentArgument ( storage . ReadName ( reader ) ) ;
   case PdfTokenType . Comment :
    // After the comment and any whitespace are consumed, the loop reads the next token, so
    // comments before a value are skipped.
    storage . __n0b42b24dffec4bf0a3b065ef ( reader ) ; reader . SkipWhitespace ( ) ;
    break ;
   case PdfTokenType . Object :
   case PdfTokenType . Stream :
   default :
    return null ;
   }
  }
 }
 /// <summary>
 /// Integer and Double both map to Number. Any unlisted kind maps to None.
 /// </summary>
 private static PdfTokenType GetTokenType ( ContentArgument argument ) { switch ( argument . gklt ) { case JsonTokenType . Array :  return PdfTokenType . Array ;  case JsonTokenType . Boolean :  return PdfTokenType . Boolean ;  case JsonTokenType . Dictionary :  return PdfTokenType . Dictionary ;  case JsonTokenType . Integer :  return PdfTokenType . Number ;  case JsonTokenType . Name :  return PdfTokenType . Name ;  case JsonTokenType . Null :  return PdfTokenType . Null ;  case JsonTokenType . Double :  return PdfTokenType . Number ;  case JsonTokenType . String :  return PdfTokenType . String ;  case JsonTokenType . None :  return PdfTokenType . None ; } return PdfTokenType . None ; }
}
