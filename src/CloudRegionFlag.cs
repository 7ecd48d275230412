/*
 * Bit flags with one bit per region, so regions combine with OR; for example, eu | jp is 0x9.
 */
using System;


[Flags]
public enum CloudRegionFlag
{
    eu = 0x1,
    us = 0x2,
    asia = 0x4,
    jp = 0x8,
    au = 0x10
}
