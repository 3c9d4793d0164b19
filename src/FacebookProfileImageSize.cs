using UnityEngine;
#if UNITY_ANDROID
using Prime31;

public enum FacebookProfileImageSize
{
	large,
	normal,
	small,
	square
}
#endif
