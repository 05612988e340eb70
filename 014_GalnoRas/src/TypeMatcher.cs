/*
 * Compares two types structurally and reports a score. Identical types score 1. By-ref, pointer
 * and array types match only a type of the same kind and take their element's score. Generic types
 * must share a definition, and they add one point per matching argument plus one for themselves.
 */
using System;

static class TypeMatcher
{
    public static bool ScoreTypeMatch(Type first, Type second, out int score)
    {
        score = 0;
        if (first == second)
        {
            score = 1;
            return true;
        }

        // Two nulls were already caught as equal above, so only one side can be null here.
        if (first == null || second == null)
        {
            return false;
        }

        if (first.IsByRef || second.IsByRef)
        {
            return first.IsByRef && second.IsByRef
                && ScoreTypeMatch(first.GetElementType(), second.GetElementType(), out score);
        }

        if (first.IsPointer || second.IsPointer)
        {
            return first.IsPointer && second.IsPointer
                && ScoreTypeMatch(first.GetElementType(), second.GetElementType(), out score);
        }

        if (first.IsArray || second.IsArray)
        {
            return first.IsArray && second.IsArray
                && first.GetArrayRank() == second.GetArrayRank()
                && ScoreTypeMatch(first.GetElementType(), second.GetElementType(), out score);
        }

        if (first.IsGenericType != second.IsGenericType)
        {
            return false;
        }

        if (first.IsGenericType)
        {
            var firstDefinition = first.IsGenericTypeDefinition ? first : first.GetGenericTypeDefinition();
            var secondDefinition = second.IsGenericTypeDefinition ? second : second.GetGenericTypeDefinition();
            if (firstDefinition != secondDefinition)
            {
                return false;
            }

            var firstArguments = first.GetGenericArguments();
            var secondArguments = second.GetGenericArguments();
            if (firstArguments.Length != secondArguments.Length)
            {
                return false;
            }

            // An argument that fails to match adds nothing but doesn't fail the whole match.
            // List<int> against List<string> returns true with score 1, while Dictionary<string,
            // List<int>> against Dictionary<string, List<long>> scores 1 + 1 + 1 = 3.
            for (var i = 0; i < firstArguments.Length; i++)
            {
                if (ScoreTypeMatch(firstArguments[i], secondArguments[i], out var argumentScore))
                {
                    score += argumentScore;
                }
            }
        }
        else if (first != second)
        {
            return false;
        }

        score++;
        return true;
    }
}
