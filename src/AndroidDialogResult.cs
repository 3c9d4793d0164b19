using UnityEngine;
#if UNITY_ANDROID
using Prime31;

public enum AndroidDialogResult
{
	YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}
#endif
