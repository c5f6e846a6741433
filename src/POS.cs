/*
 * Position anchors: none, three horizontal, three vertical, and full center.
 */
using UnityEngine;
using UnityEngine.UI;

public enum POS {
	NONE,
	LEFT, RIGHT, CENTER_X,
	TOP, BOTTOM, CENTER_Y,
	CENTER
};
