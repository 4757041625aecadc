/*
 * Two tweak levels for image effects: Basic as 0, Complex as 1.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
public enum TweakMode34 {
	Basic = 0,
	Complex = 1,
}
}
