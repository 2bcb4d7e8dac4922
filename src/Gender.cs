/*
 * Enumeration of two genders, man = 0 and woman = 1, by implicit numbering.
 */
using UnityEngine;

public enum Gender {
	man,
	woman
}
