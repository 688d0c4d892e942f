/*
 * Names five sound kinds as values of an enum that Unity can serialize.
 */
using UnityEngine;
using System;

[Serializable]
public enum SoundsTypes{
	breakGlass,
	whoops,
	textIn,
	boom,
	good
}
