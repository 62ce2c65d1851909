/*
 * Returns a list's first element, or null when the list is empty.
 */
using System.Collections.Generic;

internal static class Collections2
{
    public static T FirstOrNullable<T>(IList<T> list) where T : class
    {
        return list.Count == 0 ? null : list[0];
    }
}
