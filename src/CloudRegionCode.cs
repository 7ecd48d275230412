/*
 * eu to jp take 0 to 3 implicitly, while au is 5 and none is 4, so the values do not follow
 * declaration order.
 */
using UnityEngine;

public enum CloudRegionCode
{
    eu,
    us,
    asia,
    jp,
	au = 5,
    none = 4
}
