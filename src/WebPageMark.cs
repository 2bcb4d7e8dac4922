/*
 * Enumeration of HTML element tag names: div, table, tr, td and input.
 */
using UnityEngine;

public enum WebPageMark {
	div,
	table,
	tr,
	td,
	input
}
