/*
 * Holds one process-wide currency list that any code can replace.
 */
using System.Collections.Generic;

namespace GarneLix.Util
{
    public class DataClasses
    {
        public static List<object> Currencies { get; set; }
    }
}
