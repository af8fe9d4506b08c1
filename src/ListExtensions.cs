/*
 * Adds an in-place Fisher–Yates shuffle to any IList, drawing indices from one Random shared by
 * all calls.
 */
using System;
using System.Collections.Generic;

public static class ListExtensions
{
    private static Random rng = new Random();

    public static void Shuffle<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
