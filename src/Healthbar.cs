/*
 * Serializable groups of float settings with defaults (alpha levels with fade speeds, plus an
 * OnHit block nested in AlphaSettings), all editable in Unity's Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class AlphaSettings
{
    public float defaultAlpha = 0.7f;
    public float defaultFadeSpeed = 0.1f;
    public float fullAplpha = 1;
    public OnHit onHit;
    public float fullFadeSpeed = 0.1f;
    public float nullAlpha = 0;
    public float nullFadeSpeed = 0.1f;
}
[Serializable]
public class OnHit
{
    public float fadeSpeed = 0.1f;
    public float onHitAlpha = 1;
    public float duration = 1;
}
