/// <summary>
/// Supplies the bindings for its RangeTableBase parent through the CreateBindings override, filling
/// all one hundred slots. Each binding pairs a key test with a flag and an array of linked indices.
/// The key test is either a single index or a RangeValidator span. Keys rise without gaps from 365
/// to 483 across slots 0 to 99. Linked entries carry one or two targets, and None entries carry an
/// empty array.
/// </summary>
internal sealed class ItemTable : RangeTableBase<ItemTable> {
 /// <summary>
 /// Each call allocates a new array and new comparer objects, so a result kept by one caller shares
 /// no instances with the result of a later call.
 /// </summary>
 protected override ResolvedBinding[] CreateBindings() {
  // The size must match the number of filled slots, because any slot left unassigned would stay
  // null. To grow the table, raise this count as well as adding entries.
  ResolvedBinding[] bindings = new ResolvedBinding[100];
  // In this table the None flag always comes with an empty link array, and Linked always comes
  // with at least one target.
  bindings[0] = new ResolvedBinding(new IndexComparer(365), EntryFlags.None, new int[0]);
  // Most Linked entries point at the very next key, and that key has its own None entry in the
  // following slot. For example, 366 in slot 1 links to 367 in slot 2.
  bindings[1] = new ResolvedBinding(new IndexComparer(366), EntryFlags.Linked, new int[1] { 367 });
  bindings[2] = new ResolvedBinding(new IndexComparer(367), EntryFlags.None, new int[0]);
  bindings[3] = new ResolvedBinding(new IndexComparer(368), EntryFlags.Linked, new int[1] { 369 });
  bindings[4] = new ResolvedBinding(new IndexComparer(369), EntryFlags.None, new int[0]);
  bindings[5] = new ResolvedBinding(new IndexComparer(370), EntryFlags.Linked, new int[1] { 371 });
  bindings[6] = new ResolvedBinding(new IndexComparer(371), EntryFlags.None, new int[0]);
  bindings[7] = new ResolvedBinding(new IndexComparer(372), EntryFlags.Linked, new int[1] { 373 });
  bindings[8] = new ResolvedBinding(new IndexComparer(373), EntryFlags.None, new int[0]);
  bindings[9] = new ResolvedBinding(new IndexComparer(374), EntryFlags.Linked, new int[1] { 375 });
  bindings[10] = new ResolvedBinding(new IndexComparer(375), EntryFlags.None, new int[0]);
  // This link points below 365, outside the table's key span. Nothing here checks that a target
  // exists among these bindings.
  bindings[11] = new ResolvedBinding(new IndexComparer(376), EntryFlags.Linked, new int[1] { 255 });
  bindings[12] = new ResolvedBinding(new IndexComparer(377), EntryFlags.Linked, new int[1] { 378 });
  bindings[13] = new ResolvedBinding(new IndexComparer(378), EntryFlags.None, new int[0]);
  bindings[14] = new ResolvedBinding(new IndexComparer(379), EntryFlags.Linked, new int[1] { 380 });
  bindings[15] = new ResolvedBinding(new IndexComparer(380), EntryFlags.None, new int[0]);
  bindings[16] = new ResolvedBinding(new IndexComparer(381), EntryFlags.Linked, new int[1] { 382 });
  bindings[17] = new ResolvedBinding(new IndexComparer(382), EntryFlags.None, new int[0]);
  // The following slot holds key 384 with no links, so a Linked entry is not always followed by
  // its own target.
  bindings[18] = new ResolvedBinding(new IndexComparer(383), EntryFlags.Linked, new int[1] { 115 });
  bindings[19] = new ResolvedBinding(new IndexComparer(384), EntryFlags.None, new int[0]);
  // From here on many links point above 483, past the last key, such as 385 to 595 and 390 to 596.
  bindings[20] = new ResolvedBinding(new IndexComparer(385), EntryFlags.Linked, new int[1] { 595 });
  bindings[21] = new ResolvedBinding(new IndexComparer(386), EntryFlags.Linked, new int[1] { 387 });
  bindings[22] = new ResolvedBinding(new IndexComparer(387), EntryFlags.None, new int[0]);
  bindings[23] = new ResolvedBinding(new IndexComparer(388), EntryFlags.Linked, new int[1] { 389 });
  bindings[24] = new ResolvedBinding(new IndexComparer(389), EntryFlags.None, new int[0]);
  bindings[25] = new ResolvedBinding(new IndexComparer(390), EntryFlags.Linked, new int[1] { 596 });
  bindings[26] = new ResolvedBinding(new IndexComparer(391), EntryFlags.Linked, new int[1] { 392 });
  bindings[27] = new ResolvedBinding(new IndexComparer(392), EntryFlags.None, new int[0]);
  bindings[28] = new ResolvedBinding(new IndexComparer(393), EntryFlags.Linked, new int[1] { 598 });
  bindings[29] = new ResolvedBinding(new IndexComparer(394), EntryFlags.Linked, new int[1] { 599 });
  bindings[30] = new ResolvedBinding(new IndexComparer(395), EntryFlags.Linked, new int[1] { 396 });
  // One RangeValidator binding covers a whole span, so 396 and 397 share slot 31. That is why slot
  // numbers and keys drift apart: key 398 lands in slot 32 rather than 33.
  bindings[31] = new ResolvedBinding(new RangeValidator(396, 397), EntryFlags.None, new int[0]);
  // This target lies inside a span rather than being a key of its own, since 477 is the upper
  // bound of the range in slot 93.
  bindings[32] = new ResolvedBinding(new IndexComparer(398), EntryFlags.Linked, new int[1] { 477 });
  bindings[33] = new ResolvedBinding(new IndexComparer(399), EntryFlags.Linked, new int[1] { 601 });
  bindings[34] = new ResolvedBinding(new IndexComparer(400), EntryFlags.Linked, new int[1] { 603 });
  bindings[35] = new ResolvedBinding(new IndexComparer(401), EntryFlags.Linked, new int[1] { 402 });
  bindings[36] = new ResolvedBinding(new IndexComparer(402), EntryFlags.None, new int[0]);
  bindings[37] = new ResolvedBinding(new IndexComparer(403), EntryFlags.Linked, new int[1] { 608 });
  bindings[38] = new ResolvedBinding(new IndexComparer(404), EntryFlags.Linked, new int[1] { 611 });
  bindings[39] = new ResolvedBinding(new IndexComparer(405), EntryFlags.None, new int[0]);
  bindings[40] = new ResolvedBinding(new IndexComparer(406), EntryFlags.Linked, new int[1] { 617 });
  bindings[41] = new ResolvedBinding(new IndexComparer(407), EntryFlags.Linked, new int[1] { 616 });
  // The entry for 408 links to 409, the lower bound of the 409 to 411 span in the next slot, so a
  // link may name a span by its first index.
  bindings[42] = new ResolvedBinding(new IndexComparer(408), EntryFlags.Linked, new int[1] { 409 });
  bindings[43] = new ResolvedBinding(new RangeValidator(409, 411), EntryFlags.None, new int[0]);
  bindings[44] = new ResolvedBinding(new IndexComparer(412), EntryFlags.Linked, new int[1] { 623 });
  bindings[45] = new ResolvedBinding(new IndexComparer(413), EntryFlags.Linked, new int[1] { 626 });
  bindings[46] = new ResolvedBinding(new IndexComparer(414), EntryFlags.None, new int[0]);
  bindings[47] = new ResolvedBinding(new IndexComparer(415), EntryFlags.Linked, new int[1] { 629 });
  bindings[48] = new ResolvedBinding(new IndexComparer(416), EntryFlags.Linked, new int[1] { 417 });
  bindings[49] = new ResolvedBinding(new IndexComparer(417), EntryFlags.None, new int[0]);
  bindings[50] = new ResolvedBinding(new IndexComparer(418), EntryFlags.Linked, new int[1] { 419 });
  bindings[51] = new ResolvedBinding(new IndexComparer(419), EntryFlags.None, new int[0]);
  bindings[52] = new ResolvedBinding(new IndexComparer(420), EntryFlags.Linked, new int[1] { 421 });
  bindings[53] = new ResolvedBinding(new IndexComparer(421), EntryFlags.None, new int[0]);
  bindings[54] = new ResolvedBinding(new IndexComparer(422), EntryFlags.Linked, new int[1] { 640 });
  bindings[55] = new ResolvedBinding(new IndexComparer(423), EntryFlags.Linked, new int[1] { 424 });
  bindings[56] = new ResolvedBinding(new IndexComparer(424), EntryFlags.None, new int[0]);
  bindings[57] = new ResolvedBinding(new IndexComparer(425), EntryFlags.Linked, new int[1] { 643 });
  bindings[58] = new ResolvedBinding(new RangeValidator(426, 427), EntryFlags.None, new int[0]);
  bindings[59] = new ResolvedBinding(new IndexComparer(428), EntryFlags.Linked, new int[1] { 429 });
  bindings[60] = new ResolvedBinding(new IndexComparer(429), EntryFlags.None, new int[0]);
  bindings[61] = new ResolvedBinding(new IndexComparer(430), EntryFlags.Linked, new int[1] { 648 });
  bindings[62] = new ResolvedBinding(new IndexComparer(431), EntryFlags.Linked, new int[1] { 432 });
  bindings[63] = new ResolvedBinding(new IndexComparer(432), EntryFlags.None, new int[0]);
  bindings[64] = new ResolvedBinding(new IndexComparer(433), EntryFlags.Linked, new int[1] { 650 });
  bindings[65] = new ResolvedBinding(new IndexComparer(434), EntryFlags.Linked, new int[1] { 651 });
  bindings[66] = new ResolvedBinding(new IndexComparer(435), EntryFlags.Linked, new int[1] { 436 });
  bindings[67] = new ResolvedBinding(new IndexComparer(436), EntryFlags.None, new int[0]);
  bindings[68] = new ResolvedBinding(new IndexComparer(437), EntryFlags.Linked, new int[1] { 438 });
  bindings[69] = new ResolvedBinding(new IndexComparer(438), EntryFlags.None, new int[0]);
  bindings[70] = new ResolvedBinding(new IndexComparer(439), EntryFlags.Linked, new int[1] { 658 });
  bindings[71] = new ResolvedBinding(new IndexComparer(440), EntryFlags.Linked, new int[1] { 441 });
  bindings[72] = new ResolvedBinding(new RangeValidator(441, 443), EntryFlags.None, new int[0]);
  bindings[73] = new ResolvedBinding(new IndexComparer(444), EntryFlags.Linked, new int[1] { 445 });
  // Slot 74 holds the widest span, 445 to 451, and is the target of the link from 444 in slot 73.
  bindings[74] = new ResolvedBinding(new RangeValidator(445, 451), EntryFlags.None, new int[0]);
  // Slots 75 to 77 are the only spans that carry links and the only entries with two targets. Here
  // 382 is a key inside this table (slot 17), while 100 lies outside it.
  bindings[75] = new ResolvedBinding(new RangeValidator(452, 454), EntryFlags.Linked, new int[2] { 100, 382 });
  // Slots 76 and 77 share 106 as their second target, so one target can be reached from several
  // entries.
  bindings[76] = new ResolvedBinding(new RangeValidator(455, 457), EntryFlags.Linked, new int[2] { 108, 106 });
  bindings[77] = new ResolvedBinding(new RangeValidator(458, 460), EntryFlags.Linked, new int[2] { 110, 106 });
  bindings[78] = new ResolvedBinding(new IndexComparer(461), EntryFlags.Linked, new int[1] { 462 });
  bindings[79] = new ResolvedBinding(new IndexComparer(462), EntryFlags.None, new int[0]);
  bindings[80] = new ResolvedBinding(new IndexComparer(463), EntryFlags.Linked, new int[1] { 464 });
  bindings[81] = new ResolvedBinding(new IndexComparer(464), EntryFlags.None, new int[0]);
  bindings[82] = new ResolvedBinding(new IndexComparer(465), EntryFlags.Linked, new int[1] { 466 });
  bindings[83] = new ResolvedBinding(new IndexComparer(466), EntryFlags.None, new int[0]);
  bindings[84] = new ResolvedBinding(new IndexComparer(467), EntryFlags.Linked, new int[1] { 468 });
  bindings[85] = new ResolvedBinding(new IndexComparer(468), EntryFlags.None, new int[0]);
  bindings[86] = new ResolvedBinding(new IndexComparer(469), EntryFlags.Linked, new int[1] { 470 });
  bindings[87] = new ResolvedBinding(new IndexComparer(470), EntryFlags.None, new int[0]);
  bindings[88] = new ResolvedBinding(new IndexComparer(471), EntryFlags.Linked, new int[1] { 472 });
  bindings[89] = new ResolvedBinding(new IndexComparer(472), EntryFlags.None, new int[0]);
  bindings[90] = new ResolvedBinding(new IndexComparer(473), EntryFlags.Linked, new int[1] { 474 });
  bindings[91] = new ResolvedBinding(new IndexComparer(474), EntryFlags.None, new int[0]);
  bindings[92] = new ResolvedBinding(new IndexComparer(475), EntryFlags.Linked, new int[1] { 476 });
  // This last span, 476 to 477, holds the target of 475 and also contains the target of 398 from
  // slot 32.
  bindings[93] = new ResolvedBinding(new RangeValidator(476, 477), EntryFlags.None, new int[0]);
  bindings[94] = new ResolvedBinding(new IndexComparer(478), EntryFlags.Linked, new int[1] { 479 });
  bindings[95] = new ResolvedBinding(new IndexComparer(479), EntryFlags.None, new int[0]);
  bindings[96] = new ResolvedBinding(new IndexComparer(480), EntryFlags.Linked, new int[1] { 481 });
  bindings[97] = new ResolvedBinding(new IndexComparer(481), EntryFlags.None, new int[0]);
  bindings[98] = new ResolvedBinding(new IndexComparer(482), EntryFlags.Linked, new int[1] { 483 });
  // Slot 99 closes the table with 483, the highest key. The array is returned as built with no
  // sorting, so the order listed here is the order the parent receives.
  bindings[99] = new ResolvedBinding(new IndexComparer(483), EntryFlags.None, new int[0]);
  return bindings;
 }
}
