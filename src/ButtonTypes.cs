/*
 * Labels a button as previous or next; NotDefined is the zero default.
 */
using UnityEngine;

public enum ButtonTypes
{
	NotDefined,
	Previous,
	Next
}
