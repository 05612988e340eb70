/*
 * Compares two Type objects structurally and scores how closely they match. Identical types score
 * 1. By-ref, pointer and array types must have the same shape on both sides and are judged by
 * their element types. Generic types must share a definition and argument count, adding the scores
 * of matching arguments. Distinct non-generic types never match, as there is no inheritance or
 * interface check.
 */
using System;
using System.Runtime.CompilerServices;

internal static class TypeMatcher
{
    public static bool IsAssignableMatch(Type source, Type target, out int score)
    {
        score = 0;
        // Equality is tested first, so two nulls count as an exact match with score 1.
        if (source == target)
        {
            score = 1;
            return true;
        }
        if (source == null || target == null)
        {
            return false;
        }
        if (source.IsByRef)
        {
            if (!target.IsByRef)
            {
                return false;
            }
            // The element result, score included, is returned as is; the by-ref wrapper adds
            // nothing.
            return IsAssignableMatch(source.GetElementType(), target.GetElementType(), out score);
        }
        else
        {
            if (target.IsByRef)
            {
                return false;
            }
            if (source.IsPointer)
            {
                if (!target.IsPointer)
                {
                    return false;
                }
                return IsAssignableMatch(source.GetElementType(), target.GetElementType(), out score);
            }
            else
            {
                if (target.IsPointer)
                {
                    return false;
                }
                if (source.IsArray)
                {
                    if (!target.IsArray)
                    {
                        return false;
                    }
                    // Ranks must be equal, so int[] against int[,] fails.
                    if (source.GetArrayRank() != target.GetArrayRank())
                    {
                        return false;
                    }
                    return IsAssignableMatch(source.GetElementType(), target.GetElementType(), out score);
                }
                else
                {
                    if (target.IsArray)
                    {
                        return false;
                    }
                    if (source.IsGenericType != target.IsGenericType)
                    {
                        return false;
                    }
                    if (source.IsGenericType)
                    {
                        // Open and closed forms are reduced to their definition, so List<> and
                        // List<int> compare as the same generic type.
                        Type type = source.IsGenericTypeDefinition ? source : source.GetGenericTypeDefinition();
                        Type type2 = target.IsGenericTypeDefinition ? target : target.GetGenericTypeDefinition();
                        if (type != type2)
                        {
                            return false;
                        }
                        Type[] genericArguments = source.GetGenericArguments();
                        Type[] genericArguments2 = target.GetGenericArguments();
                        if (genericArguments.Length != genericArguments2.Length)
                        {
                            return false;
                        }
                        // An argument that fails to match adds nothing but does not fail the whole
                        // match: Dictionary<string,int> against Dictionary<string,long> scores 1 +
                        // 0 + 1 = 2 and returns true.
                        for (int i = 0; i < genericArguments.Length; i++)
                        {
                            int num;
                            if (IsAssignableMatch(genericArguments[i], genericArguments2[i], out num))
                            {
                                score += num;
                            }
                        }
                    }
                    else if (source != target)
                    {
                        return false;
                    }
                    // One point for the type itself, added after any argument scores.
                    score++;
                    return true;
                }
            }
        }
    }
}
