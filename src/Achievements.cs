/*
 * Names the achievements as values of an enum that Unity can serialize.
 */
using UnityEngine;
using System;

[Serializable]
public enum Achievements
{
    Accidentless,
    ToTheLight,
    IAmBlind,
    DodgeMaster,
    Geograph,
    Destroyer,
    Slasher,
    Survivor,
    Painter,
}
