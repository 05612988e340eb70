/*
 * A model field that turns its expression into a result string. It first tries a percentage form:
 * the expression must contain a marker, and the trimmed remainder must parse. The target's
 * looked-up property text must also be numeric. Then the result is that percentage of the length
 * from UnitParser, rounded. Otherwise the result is the expression itself when it appears, wrapped
 * in delimiters, in the pattern, or else the parsed length.
 */
using System;

internal sealed class PercentageField : ModelBase
{
	private string pattern = StringDecoder2.GetString( 1580680787 );

	public PercentageField( string expression, ReportElement target )
	{
		this.expression = expression;
		this.target = target;
		this.key = StringDecoder2.GetString( 1580696434 );
		this.isActive = false;
		this.isEnabled = true;
		this.isLocked = true;
	}

	public override void Evaluate()
	{
		// default value
		this.result = this.key;
		bool percentApplied = false;
		if( UtilityHelpers.Contains( expression, StringDecoder2.GetString( 1580711229 ), true ) )
		{
			string percentValue = expression.Replace( StringDecoder2.GetString( 1580711229 ), string.Empty ).Trim();
			if( ValueConverter5.ParseIntegerRounded( percentValue ) != int.MinValue )
			{
				string propertyText = MarkupLoader.GetPropertyText( this.target, StringDecoder2.GetString( 1580725868 ) );
				int totalCount = UnitParser.ParseLength( this );
				if( UtilityHelpers.HasLength( propertyText ) )
				{
					if( MarkupLoader.IsNumeric( propertyText ) )
					{
						// Uses decimal arithmetic: a total of 200 at 15 gives 30, and a total of
						// 10 at 25 gives 2.5, which Math.Round turns into the even value 2.
						result = System.Convert.ToString( System.Math.Round( System.Convert.ToDecimal( totalCount ) * (System.Convert.ToDecimal( System.Convert.ToInt32( percentValue ) ) / System.Convert.ToDecimal( 100 )) ) );
						percentApplied = true;
					}
				}
			}
		}

		// This branch sets result only when no percentage was computed above.
		if( !percentApplied && UtilityHelpers.Contains( pattern, StringDecoder2.GetString( 1580709144 ) + expression + StringDecoder2.GetString( 1580709144 ), true ) )
		{
			result = expression;
		}
		else if( !percentApplied )
		{
			result = System.Convert.ToString( UnitParser.ParseLength( this ) );
		}

		if( expression.Equals( StringDecoder2.GetString( 1580722336 ) ) )
		{
			// This check runs last, so a match overrides any result set above with a property of
			// the target's context.
			result = MarkupLoader.GetPropertyText( this.target.context, StringDecoder2.GetString( 1580671911 ) );
		}
	}

	public override void __nf63639a1497252807e5ada94( ReportElement parent )
	{
	}

}
