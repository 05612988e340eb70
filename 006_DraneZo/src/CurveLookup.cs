/*
 * Turns a list of coefficients into a 256-entry step table, then maps an input in 0 to 1 to the
 * entry at round(input × 255).
 */
using System;

sealed class CurveLookup : IScaler
{
    float[] table = new float[ 256 ];

    internal CurveLookup ( float[] coefficients )
    {
        // With three coefficients the step is 127.5, so indices 0 to 63 take the first coefficient
        // and 64 to 127 take the second.
        float stepLength = ( ( float ) 255 ) / ( coefficients.Length - 1 );

        for (int k = 1; k < coefficients.Length; k++)
        {
            float continueKey = ( k - 1 ) * stepLength;
            for (float i = 0; i <= stepLength; i++)
            {
                if (i < stepLength / 2)
                    table[ ( int ) ( continueKey + i ) ] = coefficients[ k - 1 ];
                else
                    table[ ( int ) ( continueKey + i ) ] = coefficients[ k ];
            }
        }
    }

    public float ConvertColorFast ( float sourceValue )
    {
        return table[ ( int ) Math.Round ( sourceValue * 255 ) ];
    }
}
