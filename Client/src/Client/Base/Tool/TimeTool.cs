/*
 * Converts the gap between two DateTime values into a whole number of seconds, used by the
 * free-coin wait check.
 */
using UnityEngine;
using System;
namespace Client.Base.Tool
{
    class TimeTool
    {
        /// <summary>
        ///取时间差值
        ///参数DateTime1总是小于DateTime2
        /// </summary>
        /// <param name="DateTime1"></param>
        /// <param name="DateTime2"></param>
        /// <returns></returns>
        public static int DateDiff(DateTime DateTime1, DateTime DateTime2)
        {
            int dateDiff = 0;
            try
            {
                TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
                TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
                // Duration makes the gap absolute, so swapping the arguments gives the same
                // result.
                TimeSpan ts3 = ts1.Subtract(ts2).Duration();

                string hourStr = ((int)ts3.TotalHours).ToString();
                string minStr = ts3.Minutes.ToString();
                string secStr = ts3.Seconds.ToString();

                // For a gap of 1 day 2:03:04, TotalHours truncates to 26, giving 26*3600 + 3*60 +
                // 4 = 93784; fractional seconds are dropped.
                dateDiff = Convert.ToInt32(hourStr) * 3600 + Convert.ToInt32(minStr) * 60 + Convert.ToInt32(secStr);
            }
            catch
            { }
            // Any exception inside the try leaves the result at 0.
            return dateDiff;
        }
    }
}
