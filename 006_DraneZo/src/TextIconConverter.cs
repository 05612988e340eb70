/// <summary>
/// Converts between TextIcon values and their names in both directions, with each name spelled
/// exactly like its enum member. IconToName throws NotSupportedException for any value outside the
/// eleven listed. NameToIcon never throws: a null, unknown or differently cased name falls back to
/// Note, because the final comparisons are ordinal and case-sensitive.
/// </summary>
internal sealed class TextIconConverter
{
	public static string IconToName(global::DraneZo.Annotations.TextIcon icon)
	{
		switch (icon)
		{
		case global::DraneZo.Annotations.TextIcon.Note:
			return "Note";
		case global::DraneZo.Annotations.TextIcon.Comment:
			return "Comment";
		case global::DraneZo.Annotations.TextIcon.Key:
			return "Key";
		case global::DraneZo.Annotations.TextIcon.Help:
			return "Help";
		case global::DraneZo.Annotations.TextIcon.NewParagraph:
			return "NewParagraph";
		case global::DraneZo.Annotations.TextIcon.Paragraph:
			return "Paragraph";
		case global::DraneZo.Annotations.TextIcon.Insert:
			return "Insert";
		case global::DraneZo.Annotations.TextIcon.Check:
			return "Check";
		case global::DraneZo.Annotations.TextIcon.Cross:
			return "Cross";
		case global::DraneZo.Annotations.TextIcon.Circle:
			return "Circle";
		case global::DraneZo.Annotations.TextIcon.Star:
			return "Star";
		}
		throw new global::System.NotSupportedException("TextIcon value not supported.");
	}

	public static global::DraneZo.Annotations.TextIcon NameToIcon(string name)
	{
		if (name != null)
		{
			// The lookup branches first on length, then, where needed, on one character, before
			// the full string comparison; for example, "Cross" has length 5 and second character
			// 'r', so it reaches the Cross test.
			switch (name.Length)
			{
			case 4:
				switch (name[0])
				{
				case 'N':
					if (name == "Note")
					{
						return global::DraneZo.Annotations.TextIcon.Note;
					}
					break;
				case 'H':
					if (name == "Help")
					{
						return global::DraneZo.Annotations.TextIcon.Help;
					}
					break;
				case 'S':
					if (name == "Star")
					{
						return global::DraneZo.Annotations.TextIcon.Star;
					}
					break;
				}
				break;
			case 6:
				switch (name[0])
				{
				case 'I':
					if (name == "Insert")
					{
						return global::DraneZo.Annotations.TextIcon.Insert;
					}
					break;
				case 'C':
					if (name == "Circle")
					{
						return global::DraneZo.Annotations.TextIcon.Circle;
					}
					break;
				}
				break;
			// Both five-letter names begin with 'C', so the second character is what tells them
			// apart.
			case 5:
				switch (name[1])
				{
				case 'h':
					if (name == "Check")
					{
						return global::DraneZo.Annotations.TextIcon.Check;
					}
					break;
				case 'r':
					if (name == "Cross")
					{
						return global::DraneZo.Annotations.TextIcon.Cross;
					}
					break;
				}
				break;
			// Lengths 7, 3, 12 and 9 each have a single candidate name, so these cases go straight
			// to the full comparison.
			case 7:
				if (name == "Comment")
				{
					return global::DraneZo.Annotations.TextIcon.Comment;
				}
				break;
			case 3:
				if (name == "Key")
				{
					return global::DraneZo.Annotations.TextIcon.Key;
				}
				break;
			case 12:
				if (name == "NewParagraph")
				{
					return global::DraneZo.Annotations.TextIcon.NewParagraph;
				}
				break;
			case 9:
				if (name == "Paragraph")
				{
					return global::DraneZo.Annotations.TextIcon.Paragraph;
				}
				break;
			}
		}
		// An empty string also lands here, because no case matches length 0.
		return global::DraneZo.Annotations.TextIcon.Note;
	}
}
