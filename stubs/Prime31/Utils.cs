// Stand-in for Prime31.Utils (Prime31 plug-ins): logObject writes the object, or each element of a list, to the log.
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(obj is IEnumerable list && !(obj is string) ? "[" + string.Join(", ", list.Cast<object>()) + "]" : obj);
        }
    }
}
