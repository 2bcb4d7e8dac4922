/*
 * Enumerations for a web view toolbar position (Top 0, Bottom 1) and a transition edge, whose
 * default is None.
 */
using UnityEngine;

public enum UniWebViewToolbarPosition
{
	Top = 0,
	Bottom = 1
}
public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
