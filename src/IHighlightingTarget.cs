/*
 * Callbacks for press, hold and release of two fire inputs, plus mouse-over.
 */
using UnityEngine;

public interface IHighlightingTarget
{
	void OnHighlightingFire1Down();
	void OnHighlightingFire1Held();
	void OnHighlightingFire1Up();
	void OnHighlightingFire2Down();
	void OnHighlightingFire2Held();
	void OnHighlightingFire2Up();
	void OnHighlightingMouseOver();
}
