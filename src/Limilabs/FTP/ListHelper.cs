/*
 * Returns the first list element for which the predicate is true, or null when none matches or the
 * list is empty.
 */
using System;
using System.Collections.Generic;

namespace Limilabs.FTP
{
    internal static class ListHelper
    {
        public static T Find<T>(IList<T> list, Func<T, bool> predicate) where T : class
        {
            foreach (var i in list)
            {
                if (predicate(i))
                    return i;
            }
            return null;
        }
    }
}
