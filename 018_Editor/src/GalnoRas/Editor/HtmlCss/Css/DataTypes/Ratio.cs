using System;
using System.Diagnostics;

namespace GalnoRas.Editor.HtmlCss.Css.DataTypes
{
	/// <summary>
	/// Представляет значение Ratio
	/// </summary>
	[DebuggerDisplay("{Numerator}/{Denominator}")]
	public struct Ratio : IDefaultValue, IEquatable<IDefaultValue>, IEquatable<Ratio>, ICloneable
	{
		/// <summary>
		/// A Ratio built by default has both fields zero, and the rest of this struct treats that
		/// the same as 1/1.
		/// </summary>
		private Ratio(ushort x, ushort y)
		{
			Width = x;
			Height = y;
		}

		private readonly ushort Width;
		private readonly ushort Height;

		/// <summary>
		/// Получает числитель дроби.
		/// </summary>
		/// <value>
		/// Числитель дроби.
		/// </value>
		public ushort Numerator
		{
			// This reports 1 in place of 0, so an unset ratio reads as 1/1.
			get { return (Width == 0) ? (ushort) 1 : Width; }
		}

		/// <summary>
		/// Получает знаменатель дроби.
		/// </summary>
		/// <value>
		/// Знаменатель дроби.
		/// </value>
		public ushort Denominator
		{
			get { return (Height == 0) ? (ushort) 1 : Height; }
		}

		public static readonly Ratio Single;

		/// <summary>
		/// Подсчитывает значение дроби.
		/// </summary>
		public double Calculate()
		{
			if (IsDefault)
			{
				return 1;
			}

			// This divides the raw fields and does not go through Numerator and Denominator.
			return (double) Width / (double) Height;
		}

		public Ratio GetInverseRatio()
		{
			if (IsDefault)
			{
				return this;
			}
			else
			{
				return new Ratio(Height, Width);
			}
		}

		public string SerializeDefault()
		{
			if (IsDefault)
			{
				return "1/1";
			}

			return Width.ToString() + '/' + Height.ToString();
		}

		public override string ToString()
		{
			return SerializeDefault();
		}

		public bool IsDefault
		{
			// Both 0/0 and 1/1 count as the default, and they are equal to each other.
			get { return (Width == 0 && Height == 0) || (Width == 1 && Height == 1); }
		}

		public Ratio Clone()
		{
			return new Ratio(Width, Height);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public bool Equals(Ratio other)
		{
			bool thisDefault = this.IsDefault;
			bool otherDefault = other.IsDefault;

			if (thisDefault && otherDefault)
			{
				return true;
			}
			else if (thisDefault || otherDefault)
			{
				return false;
			}

			return Width == other.Width
			       && Height == other.Height;
		}

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return false;
			}

			if (other.GetType() != GetType())
			{
				return false;
			}

			return this.Equals((Ratio) other);
		}

		bool IEquatable<IDefaultValue>.Equals(IDefaultValue other)
		{
			return Equals((object) other);
		}

		public static bool operator ==(Ratio left, Ratio right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Ratio left, Ratio right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// 0/0 and 1/1 are equal but hash differently.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				return (Width.GetHashCode() * 397) ^ Height.GetHashCode();
			}
		}

		/// <summary>
		/// Создает новую дробь
		/// </summary>
		/// <param name="numerator">Числитель нового значения.</param>
		/// <param name="denominator">Знаменатель нового значения.</param>
		/// <returns>Новый объект Ratio.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="numerator" /> is <c>0</c>.
		/// -or-
		/// <paramref name="denominator" /> is <c>0</c>.</exception>
		public static Ratio Create(ushort numerator, ushort denominator)
		{
			if (numerator < 1)
			{
				throw new ArgumentOutOfRangeException("numerator", numerator, "Non-zero value required.");
			}

			if (denominator < 1)
			{
				throw new ArgumentOutOfRangeException("denominator", denominator, "Non-zero value required.");
			}

			// Equal parts reduce to the default; for example, 5/5 gives Single.
			if (numerator == denominator)
			{
				// optimized path
				return Ratio.Single;
			}

			ushort gcd = GreatestCommonDivisor(numerator, denominator);
			if (gcd == 1)
			{
				return new Ratio(numerator, denominator);
			}

			// The ratio is stored in lowest terms; for example, 16/12 has a GCD of 4 and becomes
			// 4/3.
			return new Ratio((ushort) (numerator / gcd), (ushort) (denominator / gcd));
		}

		/// <summary>
		/// Наибольший общий делитель <a href="https://ru.wikipedia.org/wiki/%D0%9D%D0%BE%D0%B4">НОД</a>.
		/// </summary>
		/// <param name="a">Первое значение.</param>
		/// <param name="b">Второе значение.</param>
		/// <returns>Если <paramref name="a"/> or <paramref name="b"/> is <c>0</c> returns <c>0</c>.</returns>
		private static ushort GreatestCommonDivisor(ushort a, ushort b)
		{
			// Евклид
			// use int to avoid hidden overflow checks
			int AA, BB;
			if (a > b)
			{
				AA = a;
				BB = b;
			}
			else
			{
				AA = b;
				BB = a;
			}

			// A zero operand gives 0; Create cannot reach this because it rejects zero beforehand.
			if (BB == 0)
			{
				return 0;
			}

			int tmp;

			// For example, with 16 and 12 the pair goes to (12, 4), then to (4, 0), so the result
			// is 4.
			while (BB != 0)
			{
				tmp = BB;
				BB = AA % BB;
				AA = tmp;
			}

			return (ushort) AA;
		}
	}
}
