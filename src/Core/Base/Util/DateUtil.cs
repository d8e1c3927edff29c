using System;

namespace Ixdalor.Core.Base.Util
{
    /// <summary>
    /// Time helpers.
    /// </summary>
    public class DateUtil
    {
        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long GetCurrentMilliseconds()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
