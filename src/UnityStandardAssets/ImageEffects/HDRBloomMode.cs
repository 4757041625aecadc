/*
 * Three HDR bloom settings: Auto, On and Off, numbered 0 to 2.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
public enum HDRBloomMode {
	Auto = 0,
	On = 1,
	Off = 2,
}
}
