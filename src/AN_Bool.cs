using UnityEngine;


/// <summary>
/// Yes is 0 and No is 1, the reverse of the usual false/true numbering.
/// </summary>
public enum AN_Bool  {
	Yes = 0,
	No = 1,
}
