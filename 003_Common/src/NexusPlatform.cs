/*
 * Platform values with fixed integer codes from 0 through 4.
 */
using System;

namespace Common
{
    public enum NexusPlatform
    {
        XBL = 0,
        PSN = 1,
        PC = 2,
        Console = 3,
        All = 4
    }
}
