/*
 * Defines a closed set of fifty-five named values, each pairing an ordinal with a label fetched
 * from StringDecoder2, and keeps them in one shared static registry list. The static constructor
 * creates the list first and then each option, and each option's constructor registers it. After
 * type initialization the list therefore holds Option0 through Option54 at positions equal to
 * their ordinals. GetRegistry hands out that same list. EnumerateValues refills the list through
 * RegisterAll if it has been emptied, then enumerates it.
 */
using System.Collections.Generic;

internal sealed class NamedValue3 {
 /// <summary>
 /// Shared by every instance and by the static methods. It is the live list rather than a copy, so
 /// changes made through GetRegistry are seen by EnumerateValues.
 /// </summary>
 private static readonly List<NamedValue3> registry;
 internal static readonly NamedValue3 Option0;
 internal static readonly NamedValue3 Option1;
 internal static readonly NamedValue3 Option2;
 internal static readonly NamedValue3 Option3;
 internal static readonly NamedValue3 Option4;
 internal static readonly NamedValue3 Option5;
 internal static readonly NamedValue3 Option6;
 internal static readonly NamedValue3 Option7;
 internal static readonly NamedValue3 Option8;
 internal static readonly NamedValue3 Option9;
 internal static readonly NamedValue3 Option10;
 internal static readonly NamedValue3 Option11;
 internal static readonly NamedValue3 Option12;
 internal static readonly NamedValue3 Option13;
 internal static readonly NamedValue3 Option14;
 internal static readonly NamedValue3 Option15;
 internal static readonly NamedValue3 Option16;
 internal static readonly NamedValue3 Option17;
 internal static readonly NamedValue3 Option18;
 internal static readonly NamedValue3 Option19;
 internal static readonly NamedValue3 Option20;
 internal static readonly NamedValue3 Option21;
 internal static readonly NamedValue3 Option22;
 internal static readonly NamedValue3 Option23;
 internal static readonly NamedValue3 Option24;
 internal static readonly NamedValue3 Option25;
 internal static readonly NamedValue3 Option26;
 internal static readonly NamedValue3 Option27;
 internal static readonly NamedValue3 Option28;
 internal static readonly NamedValue3 Option29;
 internal static readonly NamedValue3 Option30;
 internal static readonly NamedValue3 Option31;
 internal static readonly NamedValue3 Option32;
 internal static readonly NamedValue3 Option33;
 internal static readonly NamedValue3 Option34;
 internal static readonly NamedValue3 Option35;
 internal static readonly NamedValue3 Option36;
 internal static readonly NamedValue3 Option37;
 internal static readonly NamedValue3 Option38;
 internal static readonly NamedValue3 Option39;
 internal static readonly NamedValue3 Option40;
 internal static readonly NamedValue3 Option41;
 internal static readonly NamedValue3 Option42;
 internal static readonly NamedValue3 Option43;
 internal static readonly NamedValue3 Option44;
 internal static readonly NamedValue3 Option45;
 internal static readonly NamedValue3 Option46;
 internal static readonly NamedValue3 Option47;
 internal static readonly NamedValue3 Option48;
 internal static readonly NamedValue3 Option49;
 internal static readonly NamedValue3 Option50;
 internal static readonly NamedValue3 Option51;
 internal static readonly NamedValue3 Option52;
 internal static readonly NamedValue3 Option53;
 internal static readonly NamedValue3 Option54;
 /// <summary>
 /// Ordinal and label are fixed at construction. The constructor does not check for duplicate
 /// ordinals or labels.
 /// </summary>
 private readonly int ordinal;
 private readonly string label;
 /// <summary>
 /// Code elsewhere in the assembly can call this internal constructor. With the default register
 /// value of true, each such call appends another entry to the shared list after the fifty-five
 /// options.
 /// </summary>
 internal NamedValue3(int ordinal, string label, bool register = true) {
  this.ordinal = ordinal;
  this.label = label;
  // Passing false creates a value that is not listed, so it never appears in GetRegistry or
  // EnumerateValues unless Register is later called on it.
  if (register) {
   Register(this);
  }
 }
 /// <summary>
 /// The runtime runs this once, before the first use of any static member. Any outside call to
 /// Register or GetRegistry therefore already finds the built-in options in place.
 /// </summary>
 static NamedValue3() {
  // The list must exist before the first option is created, because each option's constructor
  // calls Register, which would throw NullReferenceException on a null list.
  registry = new List<NamedValue3>();
  // Options are created in ordinal order, so Option0 lands at index 0, Option1 at index 1, and so
  // on. Reordering these lines would break that match between index and ordinal.
  Option0 = new NamedValue3(0, StringDecoder2.GetString(1579588630), true);
  Option1 = new NamedValue3(1, StringDecoder2.GetString(1579588643), true);
  Option2 = new NamedValue3(2, StringDecoder2.GetString(1579588659), true);
  Option3 = new NamedValue3(3, StringDecoder2.GetString(1579588829), true);
  Option4 = new NamedValue3(4, StringDecoder2.GetString(1579588841), true);
  Option5 = new NamedValue3(5, StringDecoder2.GetString(1579588855), true);
  Option6 = new NamedValue3(6, StringDecoder2.GetString(1579588737), true);
  Option7 = new NamedValue3(7, StringDecoder2.GetString(1579588754), true);
  Option8 = new NamedValue3(8, StringDecoder2.GetString(1579588788), true);
  Option9 = new NamedValue3(9, StringDecoder2.GetString(1579589440), true);
  Option10 = new NamedValue3(10, StringDecoder2.GetString(1579589485), true);
  Option11 = new NamedValue3(11, StringDecoder2.GetString(1579589500), true);
  Option12 = new NamedValue3(12, StringDecoder2.GetString(1579589380), true);
  Option13 = new NamedValue3(13, StringDecoder2.GetString(1579589423), true);
  Option14 = new NamedValue3(14, StringDecoder2.GetString(1579589428), true);
  Option15 = new NamedValue3(15, StringDecoder2.GetString(1579589593), true);
  Option16 = new NamedValue3(16, StringDecoder2.GetString(1579589603), true);
  Option17 = new NamedValue3(17, StringDecoder2.GetString(1580652290), true);
  Option18 = new NamedValue3(18, StringDecoder2.GetString(1579589517), true);
  Option19 = new NamedValue3(19, StringDecoder2.GetString(1579589531), true);
  Option20 = new NamedValue3(20, StringDecoder2.GetString(1580375630), true);
  Option21 = new NamedValue3(21, StringDecoder2.GetString(1580659044), true);
  Option22 = new NamedValue3(22, StringDecoder2.GetString(1580360826), true);
  Option23 = new NamedValue3(23, StringDecoder2.GetString(1579589547), true);
  Option24 = new NamedValue3(24, StringDecoder2.GetString(1579589564), true);
  Option25 = new NamedValue3(25, StringDecoder2.GetString(1579589195), true);
  Option26 = new NamedValue3(26, StringDecoder2.GetString(1579589204), true);
  Option27 = new NamedValue3(27, StringDecoder2.GetString(1579589221), true);
  Option28 = new NamedValue3(28, StringDecoder2.GetString(1579589242), true);
  Option29 = new NamedValue3(29, StringDecoder2.GetString(1579589128), true);
  Option30 = new NamedValue3(30, StringDecoder2.GetString(1579589140), true);
  Option31 = new NamedValue3(31, StringDecoder2.GetString(1579589152), true);
  Option32 = new NamedValue3(32, StringDecoder2.GetString(1579589325), true);
  Option33 = new NamedValue3(33, StringDecoder2.GetString(1579589333), true);
  Option34 = new NamedValue3(34, StringDecoder2.GetString(1579589350), true);
  Option35 = new NamedValue3(35, StringDecoder2.GetString(1579589362), true);
  Option36 = new NamedValue3(36, StringDecoder2.GetString(1579589275), true);
  Option37 = new NamedValue3(37, StringDecoder2.GetString(1579589281), true);
  Option38 = new NamedValue3(38, StringDecoder2.GetString(1579587919), true);
  Option39 = new NamedValue3(39, StringDecoder2.GetString(1579587906), true);
  Option40 = new NamedValue3(40, StringDecoder2.GetString(1579587950), true);
  Option41 = new NamedValue3(41, StringDecoder2.GetString(1579587962), true);
  Option42 = new NamedValue3(42, StringDecoder2.GetString(1579587850), true);
  Option43 = new NamedValue3(43, StringDecoder2.GetString(1579587856), true);
  Option44 = new NamedValue3(44, StringDecoder2.GetString(1579581529), true);
  Option45 = new NamedValue3(45, StringDecoder2.GetString(1579587875), true);
  Option46 = new NamedValue3(46, StringDecoder2.GetString(1579587890), true);
  Option47 = new NamedValue3(47, StringDecoder2.GetString(1579588058), true);
  Option48 = new NamedValue3(48, StringDecoder2.GetString(1579588064), true);
  Option49 = new NamedValue3(49, StringDecoder2.GetString(1579588082), true);
  Option50 = new NamedValue3(50, StringDecoder2.GetString(1580671922), true);
  Option51 = new NamedValue3(51, StringDecoder2.GetString(1579587996), true);
  Option52 = new NamedValue3(52, StringDecoder2.GetString(1579588008), true);
  Option53 = new NamedValue3(53, StringDecoder2.GetString(1579588023), true);
  Option54 = new NamedValue3(54, StringDecoder2.GetString(1579587650), true);
  // Every option above registers itself, so the list already holds fifty-five entries here and
  // this branch does not run. It would only add them if the options above were created with
  // register set to false.
  bool isEmpty = registry.Count == 0;
  if (isEmpty) {
   RegisterAll();
  }
 }
 internal int GetOrdinal() {
  int result = ordinal;
  return result;
 }
 internal string GetLabel() {
  string result = label;
  return result;
 }
 /// <summary>
 /// Appends without checking for duplicates, so a value registered twice is listed twice and
 /// yielded twice by enumeration.
 /// </summary>
 internal static void Register(NamedValue3 value) {
  registry.Add(value);
 }
 /// <summary>
 /// Returns the shared list itself. A caller that clears or edits it changes what every later
 /// caller and EnumerateValues sees.
 /// </summary>
 internal static List<NamedValue3> GetRegistry() {
  List<NamedValue3> result = registry;
  return result;
 }
 /// <summary>
 /// Adds all fifty-five options in ordinal order. On a list that is not empty it would append a
 /// second copy of each, so both callers invoke it only when the list is empty.
 /// </summary>
 private static void RegisterAll() {
  Register(Option0);
  Register(Option1);
  Register(Option2);
  Register(Option3);
  Register(Option4);
  Register(Option5);
  Register(Option6);
  Register(Option7);
  Register(Option8);
  Register(Option9);
  Register(Option10);
  Register(Option11);
  Register(Option12);
  Register(Option13);
  Register(Option14);
  Register(Option15);
  Register(Option16);
  Register(Option17);
  Register(Option18);
  Register(Option19);
  Register(Option20);
  Register(Option21);
  Register(Option22);
  Register(Option23);
  Register(Option24);
  Register(Option25);
  Register(Option26);
  Register(Option27);
  Register(Option28);
  Register(Option29);
  Register(Option30);
  Register(Option31);
  Register(Option32);
  Register(Option33);
  Register(Option34);
  Register(Option35);
  Register(Option36);
  Register(Option37);
  Register(Option38);
  Register(Option39);
  Register(Option40);
  Register(Option41);
  Register(Option42);
  Register(Option43);
  Register(Option44);
  Register(Option45);
  Register(Option46);
  Register(Option47);
  Register(Option48);
  Register(Option49);
  Register(Option50);
  Register(Option51);
  Register(Option52);
  Register(Option53);
  Register(Option54);
 }
 internal static System.Collections.Generic.IEnumerator<NamedValue3> EnumerateValues() {
  // Example: if a caller emptied the list through GetRegistry().Clear(), this call restores the
  // fifty-five options in ordinal order before handing out the enumerator.
  bool isEmpty = registry.Count == 0;
  if (isEmpty) {
   RegisterAll();
  }
  // The enumerator walks the live list. Registering a value while it is in use makes the List<T>
  // enumerator throw InvalidOperationException on the next MoveNext.
  System.Collections.Generic.IEnumerator<NamedValue3> enumerator = ((System.Collections.Generic.IEnumerable<NamedValue3>)registry).GetEnumerator();
  return enumerator;
 }
}
