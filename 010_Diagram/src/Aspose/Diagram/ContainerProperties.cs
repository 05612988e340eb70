/*
 * Reads and edits a container shape's settings and membership, and stores all of it on the shapes
 * rather than in this object. Scalar settings live in named User rows. The getters read them
 * through inherited rows and fall back to the last value seen or set when no row exists; the
 * setters write a local row. Membership lives in the shape's layout Relationships formula, which
 * is parsed into a SortedList mapping category number to expression list, edited, rebuilt into
 * text and written back. Category 1 holds the members of a plain container, category 2 the members
 * of a list, and category 4 on a member shape holds the containers that list it. AddMember,
 * RemoveMember and ClearMembers update both sides of a link and return early while LockMembership
 * is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Diagram;

namespace Aspose.Diagram
{
	public class ContainerProperties
	{
		/// <summary>
		/// Cache of member Shape objects that GetMemberShapes rebuilds and the membership methods
		/// also update; the formula, not this collection, decides membership.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ShapeCollection members;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Shape containerShape;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Diagram diagram;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Page page;

		/// <summary>
		/// Last known values of the settings below, returned when the shape has no matching User
		/// row; each starts at its type's default until it is read from a row or set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ContainerType cachedContainerType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int cachedHeadingStyle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int cachedContainerStyle;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double cachedMargin;

		public ContainerProperties(Shape parentShape)
		{
			containerShape = parentShape;
			members = new ShapeCollection(parentShape.Page.aenz());
			diagram = containerShape.Diagram;
			page = containerShape.Page;
		}

		/// <summary>
		/// Splits a Relationships formula into groups: group 1 of each match is the integer
		/// category and group 2 the comma-separated expression list, as ParseRelationships reads
		/// them.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static readonly Regex relationshipsGroupRegex = new Regex(StringTable.GetString2(-231413774), RegexOptions.IgnoreCase|RegexOptions.Compiled);

		/// <summary>
		/// Recognizes an expression that already carries a shape ID; FindShapeId reads that ID from
		/// group 1.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static readonly Regex shapeIdRegex = new Regex(StringTable.GetString2(-231413834), RegexOptions.Compiled);

		public int ContainerStyle
		{
			get
			{
				// checkParent is true, so a row inherited by the shape counts; with no row at all,
				// the cached value from the last read or set comes back.
				string @string = GetUserValue(containerShape, StringTable.GetString2(-231413885), true);
				if (@string != null)
				{
					cachedContainerStyle = ValueFormatter.ParseIntStrict(@string);
				}
				return cachedContainerStyle;
			}
			set
			{
				cachedContainerStyle = value;
				// GetOrCreateUser looks only at the shape's own rows, so this adds a local row
				// that overrides any inherited one.
				SetUserValue(containerShape, StringTable.GetString2(-231413885), ValueFormatter.FormatIntInvariant(value));
			}
		}

		public ContainerType ContainerType
		{
			get
			{
				string @string = GetUserValue(containerShape, StringTable.GetString2(-231414171), true);
				if (@string != null)
				{
					// Any stored text other than the list value counts as Shape.
					cachedContainerType = ((@string.Equals(StringTable.GetString2(-231414196))) ? ContainerType.List : ContainerType.Shape);
				}
				return cachedContainerType;
			}
			set
			{
				// Going through the getter refreshes cachedContainerType from the row before the
				// old type is captured below.
				if (ContainerType == value)
				{
					return;
				}
				ContainerType containerType = cachedContainerType;
				cachedContainerType = value;
				SetUserValue(containerShape, StringTable.GetString2(-231414171), (value == ContainerType.List) ? StringTable.GetString2(-231414196) : StringTable.GetString2(-231414201));
				// Moves member expressions from the old type's category to the new one. For
				// example, Shape to List drops category 1 as a whole and re-adds each of its
				// expressions under category 2; an empty old category leaves the formula
				// untouched.
				int num = ((containerType != ContainerType.List) ? 1 : 2);
				int num2 = ((value == ContainerType.List) ? 2 : 1);
				if (num != num2)
				{
					// The list is a fresh parse, so it stays usable after RemoveMemberCategory
					// rewrites the formula.
					List<string> nonDependentMembers = GetMemberExpressions(containerShape, num);
					if (nonDependentMembers.Count > 0)
					{
						RemoveMemberCategory(containerShape, num);
						foreach (string text in nonDependentMembers)
						{
							AddMemberExpression(containerShape, num2, text);
						}
					}
				}
			}
		}

		public int HeadingStyle
		{
			get
			{
				string @string = GetUserValue(containerShape, StringTable.GetString2(-231414185), true);
				if (@string != null)
				{
					cachedHeadingStyle = ValueFormatter.ParseIntStrict(@string);
				}
				return cachedHeadingStyle;
			}
			set
			{
				cachedHeadingStyle = value;
				SetUserValue(containerShape, StringTable.GetString2(-231414185), ValueFormatter.FormatIntInvariant(value));
			}
		}

		public double Margin
		{
			get
			{
				string @string = GetUserValue(containerShape, StringTable.GetString2(-231414209), true);
				if (@string != null)
				{
					cachedMargin = ValueFormatter.ParseDoubleOrZero(@string);
				}
				return cachedMargin;
			}
			set
			{
				cachedMargin = value;
				SetUserValue(containerShape, StringTable.GetString2(-231414209), DataConversionHelper.DoubleToInvariantString(value));
			}
		}

		public bool LockMembership
		{
			get
			{
				string @string = GetUserValue(containerShape, StringTable.GetString2(-231414270), true);
				// Only the exact text the setter writes for true counts; a missing row or any
				// other value reads as false.
				return @string != null && @string.Equals(StringTable.GetString2(-231417702));
			}
			set
			{
				SetUserValue(containerShape, StringTable.GetString2(-231414270), value ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
			}
		}

		public bool ResizeAsNeeded
		{
			get
			{
				string @string = GetUserValue(containerShape, StringTable.GetString2(-231414043), true);
				return @string != null && @string.Equals(StringTable.GetString2(-231417702));
			}
			set
			{
				SetUserValue(containerShape, StringTable.GetString2(-231414043), value ? StringTable.GetString2(-231417702) : StringTable.GetString2(-231419467));
			}
		}

		public Shape Shape
		{
			get
			{
				return containerShape;
			}
		}

		public void AddMember(Shape shape)
		{
			// Ignores a null shape and the container itself, so a container never lists itself.
			if (shape == null || shape.ID == containerShape.ID)
			{
				return;
			}
			if (LockMembership)
			{
				return;
			}
			// Matches only ID-form expressions, so an entry still written as a shape name is not
			// recognized here.
			if (IsMember(shape.ID))
			{
				return;
			}
			// Pulls the shape out of every other unlocked container before adding it here. It
			// first checks the containers recorded in the shape's own category 4, then scans every
			// container on the page whose member category names the shape, which catches links
			// recorded only on the container side.
			if (page != null && page.Shapes != null)
			{
				long[] membersOfShape = GetContainerIds(shape);
				foreach (long @long in membersOfShape)
				{
					Shape shape2 = page.Shapes.GetShape(@long);
					if (shape2 != null && shape2.ID != containerShape.ID && !IsMembershipLocked(shape2))
					{
						RemoveMembership(shape2, shape);
					}
				}
				foreach (Shape shape3 in page.Shapes)
				{
					if (shape3.ID != containerShape.ID && IsContainer(shape3) && !IsMembershipLocked(shape3))
					{
						// A list container keeps its members under category 2 and any other
						// container under 1.
						int memberCategory = ((!IsList(shape3)) ? 1 : 2);
						if (GetMemberExpressions(shape3, memberCategory).Contains(GetMemberExpression(shape.ID)))
						{
							RemoveMembership(shape3, shape);
						}
					}
				}
			}
			members.Add(shape);
			// Only plain containers leave a category-4 back-reference on the member.
			if (ContainerType != ContainerType.List)
			{
				AddMemberExpression(shape, 4, GetMemberExpression(containerShape.ID));
			}
			AddMemberExpression(containerShape, GetMemberCategory(), GetMemberExpression(shape.ID));
		}

		public void RemoveMember(Shape shape)
		{
			if (shape == null)
			{
				return;
			}
			if (LockMembership)
			{
				return;
			}
			// Removes both the container's entry for the shape and the shape's category-4
			// back-reference; RemoveMemberExpression skips any entry that is absent.
			RemoveMembership(containerShape, shape);
			members.Remove(shape);
		}

		public ShapeCollection GetMemberShapes()
		{
			// Rebuilds the cache on every call and returns that same instance, so a collection
			// returned earlier changes as well.
			members.Clear();
			long[] dependentShapeIds = ToShapeIds(GetMemberExpressions(containerShape, GetMemberCategory()));
			if (dependentShapeIds.Length == 0)
			{
				// With no member expressions, falls back to the shapes the container depends on.
				dependentShapeIds = containerShape.DependsOnShapes();
			}
			foreach (long @long in dependentShapeIds)
			{
				// IDs that do not resolve to a shape on the page are dropped, and without a page
				// the result is empty.
				if (page != null && page.Shapes != null)
				{
					Shape shape = page.Shapes.GetShape(@long);
					if (shape != null)
					{
						members.Add(shape);
					}
				}
			}
			return members;
		}

		public void ClearMembers()
		{
			if (LockMembership)
			{
				return;
			}
			foreach (long @long in GetMemberIds())
			{
				if (page != null && page.Shapes != null)
				{
					Shape shape = page.Shapes.GetShape(@long);
					if (shape != null)
					{
						RemoveMembership(containerShape, shape);
					}
				}
			}
			// Dropping the whole category also clears expressions that never resolved to a shape
			// in the loop above.
			RemoveMemberCategory(containerShape, GetMemberCategory());
			members.Clear();
		}

		private int GetMemberCategory()
		{
			if (ContainerType != ContainerType.List)
			{
				return 1;
			}
			return 2;
		}

		private bool IsMember(long @long)
		{
			return GetMemberExpressions(containerShape, GetMemberCategory()).Contains(GetMemberExpression(@long));
		}

		[ConditionalWriteAttribute(true)]
		private long[] GetMemberIds()
		{
			return ToShapeIds(GetMemberExpressions(containerShape, GetMemberCategory()));
		}

		private static void RemoveMembership(Shape shape, Shape parentShape)
		{
			// Callers pass the container as shape and the member as parentShape. The member's ID
			// expression leaves the container's category 1 or 2, and the container's expression
			// leaves the member's category 4.
			int num = ((IsList(shape)) ? 2 : 1);
			RemoveMemberExpression(shape, num, GetMemberExpression(parentShape.ID));
			RemoveMemberExpression(parentShape, 4, GetMemberExpression(shape.ID));
		}

		private long[] GetContainerIds(Shape shape)
		{
			return ToShapeIds(GetMemberExpressions(shape, 4));
		}

		private static bool IsList(Shape shape)
		{
			string @string = GetUserValue(shape, StringTable.GetString2(-231414171), true);
			return @string != null && @string.Equals(StringTable.GetString2(-231414196));
		}

		private static bool IsContainer(Shape shape)
		{
			string @string = GetUserValue(shape, StringTable.GetString2(-231414171), true);
			return @string != null && (@string.Equals(StringTable.GetString2(-231414201)) || @string.Equals(StringTable.GetString2(-231414196)));
		}

		private static bool IsMembershipLocked(Shape shape)
		{
			string @string = GetUserValue(shape, StringTable.GetString2(-231414270), true);
			return @string != null && @string.Equals(StringTable.GetString2(-231417702));
		}

		/// <summary>
		/// Builds the ID form, a fixed prefix followed by the decimal ID; SetRelationshipsFormula
		/// rewrites resolved expressions into this same form.
		/// </summary>
		private static string GetMemberExpression(long @long)
		{
			return StringTable.GetString2(-231414072) + @long;
		}

		private static User FindUser(Shape shape, string name, bool checkParent)
		{
			// Reads pass true to see inherited rows; GetOrCreateUser passes false so that writes
			// touch only the shape's own rows.
			UserCollection users = ((checkParent) ? shape.InheritUsers : shape.Users);
			return users.FindUserByName(name);
		}

		private static string GetUserValue(Shape shape, string name, bool checkParent)
		{
			User user = FindUser(shape, name, checkParent);
			if (user != null)
			{
				return user.Value.Val;
			}
			return null;
		}

		private static User GetOrCreateUser(Shape shape, string name)
		{
			User user = FindUser(shape, name, false);
			if (user == null)
			{
				user = new User(shape.afny());
				user.Name = name;
				shape.Users.Add(user);
			}
			return user;
		}

		private static void SetUserValue(Shape shape, string name, string value)
		{
			User user = GetOrCreateUser(shape, name);
			user.Value.Val = value;
		}

		private static string GetRelationshipsFormula(Shape shape)
		{
			Layout layout = shape.Layout;
			if (layout == null)
			{
				return string.Empty;
			}
			// An absent Layout or a null formula both give an empty string, which
			// ParseRelationships turns into an empty SortedList.
			string text = layout.Relationships.Ufe.F;
			if (text != null)
			{
				return text;
			}
			return string.Empty;
		}

		private static void SetRelationshipsFormula(Shape shape, string fn)
		{
			// Normalizes the formula before writing: each expression that resolves to a shape is
			// rewritten into ID form. For example, a name for shape 7 becomes the prefix plus 7.
			// If nothing changed, the input text is stored as given rather than rebuilt.
			SortedList sortedList = ParseRelationships(fn);
			bool flag = false;
			for (int j = 0; j < sortedList.Count; j++)
			{
				List<string> list = (List<string>)sortedList.GetValueList()[j];
				for (int i = 0; i < list.Count; i++)
				{
					long num = FindShapeId(shape, list[i]);
					if (num >= 0 && list[i] != StringTable.GetString2(-231414072) + num)
					{
						list[i] = StringTable.GetString2(-231414072) + num;
						flag = true;
					}
				}
			}
			shape.Layout.Relationships.Ufe.F = ((!flag) ? fn : BuildRelationships(sortedList));
		}

		private static SortedList ParseRelationships(string fn)
		{
			SortedList sortedList = new SortedList();
			if (string.IsNullOrEmpty(fn))
			{
				return sortedList;
			}
			MatchCollection matchCollection = relationshipsGroupRegex.Matches(fn);
			foreach (Match match in matchCollection)
			{
				// Repeated category numbers merge into one list, and SortedList keeps the
				// categories in ascending order, which BuildRelationships then follows.
				int key = int.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
				List<string> list3;
				if (sortedList.ContainsKey(key))
				{
					list3 = (System.Collections.Generic.List<System.String>)sortedList[key];
				}
				else
				{
					list3 = new List<string>();
					sortedList.Add(key, list3);
				}
				// Expressions are trimmed, empty ones are skipped, and the suffix
				// BuildRelationships appends to each one is stripped, so lists round-trip.
				if (match.Groups[2].Value.Length > 0)
				{
					string[] array = match.Groups[2].Value.Split(',');
					foreach (string text in array)
					{
						string text2 = text.Trim();
						if (text2.Length > 0)
						{
							if (text2.EndsWith(StringTable.GetString2(-231414051)))
							{
								text2 = text2.Substring(0, text2.Length - 11);
							}
							list3.Add(text2);
						}
					}
				}
			}
			return sortedList;
		}

		private static List<string> GetMemberExpressions(Shape shape, int memberCategory)
		{
			// Each call parses afresh, so the returned list is a private copy; changes reach the
			// shape only through SetMemberExpressions.
			SortedList sortedList = ParseRelationships(GetRelationshipsFormula(shape));
			if (sortedList.ContainsKey(memberCategory))
			{
				return (List<string>)sortedList[memberCategory];
			}
			return new List<string>();
		}

		private static void SetMemberExpressions(Shape shape, int memberCategory, List<string> membersExp)
		{
			// Re-reads the formula so other categories survive; the given category's list is
			// replaced as a whole.
			SortedList sortedList = ParseRelationships(GetRelationshipsFormula(shape));
			if (sortedList.ContainsKey(memberCategory))
			{
				sortedList[memberCategory] = membersExp;
			}
			else
			{
				sortedList.Add(memberCategory, membersExp);
			}
			SetRelationshipsFormula(shape, BuildRelationships(sortedList));
		}

		private static void AddMemberExpression(Shape shape, int memberCategory, string memberExp)
		{
			List<string> list = GetMemberExpressions(shape, memberCategory);
			// Duplicates are not added, and an unchanged list causes no write.
			if (!list.Contains(memberExp))
			{
				list.Add(memberExp);
				SetMemberExpressions(shape, memberCategory, list);
			}
		}

		private static void RemoveMemberExpression(Shape shape, int memberCategory, string memberExp)
		{
			List<string> list = GetMemberExpressions(shape, memberCategory);
			// Writes only when the expression was present.
			if (list.Remove(memberExp))
			{
				SetMemberExpressions(shape, memberCategory, list);
			}
		}

		private static void RemoveMemberCategory(Shape shape, int memberCategory)
		{
			SortedList sortedList = ParseRelationships(GetRelationshipsFormula(shape));
			// Removing a missing category changes nothing in the SortedList, but the formula is
			// still rebuilt and rewritten.
			sortedList.Remove(memberCategory);
			SetRelationshipsFormula(shape, BuildRelationships(sortedList));
		}

		private static string BuildRelationships(SortedList fn)
		{
			// No categories yields an empty formula.
			if (fn.Count == 0)
			{
				return string.Empty;
			}
			List<string> list = new List<string>();
			for (int i = 0; i < fn.Count; i++)
			{
				int category = (int)fn.GetKeyList()[i];
				List<string> list2 = (List<string>)fn.GetValueList()[i];
				// An empty category is still emitted as a group that carries only its category
				// number.
				if (list2.Count == 0)
				{
					list.Add(StringTable.GetString2(-231414097) + category + StringTable.GetString2(-231417482));
				}
				else
				{
					string text = string.Empty;
					foreach (string text2 in list2)
					{
						text = text + ((text.Length > 0) ? StringTable.GetString2(-231421945) : string.Empty) + text2 + StringTable.GetString2(-231414051);
					}
					list.Add(StringTable.GetString2(-231414097) + category + StringTable.GetString2(-231421945) + text + StringTable.GetString2(-231417482));
				}
			}
			// A single group is wrapped in the outer prefix and closing text; several groups are
			// comma-joined between that prefix and ')'.
			if (list.Count == 1)
			{
				return StringTable.GetString2(-231414088) + list[0] + StringTable.GetString2(-231417482);
			}
			StringBuilder stringBuilder = new StringBuilder(StringTable.GetString2(-231414088));
			bool flag = true;
			foreach (string text3 in list)
			{
				if (!flag)
				{
					stringBuilder.Append(',');
				}
				stringBuilder.Append(text3);
				flag = false;
			}
			stringBuilder.Append(')');
			return stringBuilder.ToString();
		}

		private long[] ToShapeIds(List<string> membersExp)
		{
			List<long> list = new List<long>();
			foreach (string text in membersExp)
			{
				long num = ResolveShapeId(text);
				// Unresolvable expressions (-1) are dropped, so the array can be shorter than the
				// list.
				if (num >= 0L)
				{
					list.Add(num);
				}
			}
			return list.ToArray();
		}

		private long ResolveShapeId(string memberExp)
		{
			return FindShapeId(containerShape, memberExp);
		}

		private static long FindShapeId(Shape shape, string memberExp)
		{
			// Resolution order: an ID-form match, then a page shape whose NameU or Name equals the
			// whole expression, then for text with a dot after its first character, the part after
			// the last dot as an ID on the page, then the part before it as a name. For example,
			// "Box.12" resolves to shape 12 if it exists, otherwise to a shape named "Box".
			Match match = shapeIdRegex.Match(memberExp);
			if (match.Success)
			{
				return ValueFormatter.ParseLong(match.Groups[1].Value);
			}
			Page page = shape.Page;
			if (page == null || page.Shapes == null)
			{
				return -1L;
			}
			foreach (Shape shape2 in page.Shapes)
			{
				if (shape2.NameU.Equals(memberExp) || shape2.Name.Equals(memberExp))
				{
					return shape2.ID;
				}
			}
			int num = memberExp.LastIndexOf('.');
			if (num > 0)
			{
				long @long = ValueFormatter.ParseLong(memberExp.Substring(num + 1));
				Shape shape3 = page.Shapes.GetShape(@long);
				if (shape3 != null)
				{
					return shape3.ID;
				}
				string text = memberExp.Substring(0, num);
				foreach (Shape shape4 in page.Shapes)
				{
					if (shape4.NameU.Equals(text) || shape4.Name.Equals(text))
					{
						return shape4.ID;
					}
				}
			}
			return -1L;
		}
	}
}
