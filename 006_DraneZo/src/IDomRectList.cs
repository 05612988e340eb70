/// <summary>
/// Script-exposed DOMRectList: a uint length and an item lookup by uint index.
/// </summary>
[Exposed]
[DomName("DOMRectList")]
internal interface IDomRectList  {
  [DomName("length")]
  uint  Length { get; } 
  [DomName("item")]
  IDomRect  Item ( uint     index ) ; 
}
