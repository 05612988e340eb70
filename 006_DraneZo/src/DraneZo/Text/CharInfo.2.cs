/*
 * Pairs a character's start position with its bounding rectangle; both are set only by the
 * internal constructor and read-only afterwards.
 */
namespace DraneZo.Text;

public sealed class CharInfo
{
	private Position position;
	private Rectangle rectangle;

	internal CharInfo(Position startPosition, Rectangle rectangle)
	{
		position = startPosition;
		this.rectangle = rectangle;
	}

	public Position Position
	{
		get
		{
			return position;
		}
	}

	public Rectangle Rectangle
	{
		get
		{
			return rectangle;
		}
	}
}
