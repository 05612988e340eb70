/// <summary>
/// Nests ValueMarker, a closed set of three shared instances: Opening, Closing and Standalone. Each
/// holds a NodeCloner built from a table string and exposes it through GetPattern. The private
/// constructor keeps other code from creating more.
/// </summary>
sealed class ValueNode : BlockElement2, IColorScheme, ConfigItemBase, IDescribable
{
	public sealed class ValueMarker
	{
		private NodeCloner _value;

		private ValueMarker ( string value )
		{
			this._value = new NodeCloner ( value );
		}

		public static readonly ValueMarker Opening = new ValueMarker ( StringTable5.Lookup ( -845087109 ) );
		public static readonly ValueMarker Closing = new ValueMarker ( StringTable5.Lookup ( -844217893 ) );
		public static readonly ValueMarker Standalone = new ValueMarker ( StringTable5.Lookup ( -845087231 ) );

		internal NodeCloner GetPattern ()
		{
			return this._value;
		}
	}
}
