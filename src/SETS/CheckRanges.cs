/*
 * Clamps an optional integer setting into a range, takes a default for null, and then aligns the
 * result to a multiple of the step, pulling it back inside the limits if rounding crossed one.
 */
using System;

namespace BriveRa.SETS
{
    /// <summary>
    ///  Checks for values being in range and if not reset to default otherwise return the value itself.
    ///    If step used then the result is aligned to step rounding away from zero.
    /// </summary>
    internal static class CheckRanges
    {
        #region Methods

        /// <summary>
        ///  Checks given value for being in range and if not reset to default otherwise return the value itself.
        ///  Performs rounding and alignment based on step.
        /// </summary>
        /// <param name="value"> Value to check for range.</param>
        /// <param name="min"> Min limit of the value range.</param>
        /// <param name="max"> Max limit of the value range.</param>
        /// <param name="def"> Default value to be returned if no value given.</param>
        /// <param name="step"> Resolution step for the value. Default is 1.</param>
        /// <returns> The resulting value after the check, as value itself in range or default.</returns>
        public static int CheckRange(int? value, int min, int max, int def, int step = 1)
        {
            // Perform default check.
            int range;
            // A null value takes def as it is; def is not clamped here, only aligned to the step
            // below.
            if (value == null)
            {
                range = def;
            }
            else
            {
                // Check for minimum.
                if (value < min)
                {
                    range = min;
                }
                else
                {
                    // Check for maximum.
                    if (value > max)
                    {
                        range = max;
                    }
                    else
                    {
                        range = (int)value;
                    }
                }
            }

            // Correct value to minimal step.
            if (step != 1)
            {
                // Rounds to the nearest multiple of step, with halves going away from zero: 7 with
                // step 4 gives 1.75, rounded to 2, so 8; 10 with max 10 gives 2.5, rounded to 3,
                // so 12, which the next line pulls back to 8.
                range = (int)(Math.Round((double)range / step, 0, MidpointRounding.AwayFromZero) * step);
                // A limit that is no multiple of the step can be rounded past; one step back lies inside.
                return (range > max) ? (range - step) : ((range < min) ? (range + step) : range);
            }
            else
            {
                // With step 1, the clamped value or the default is returned unchanged.
                return range;
            }
        }

        #endregion Methods
    }
}
