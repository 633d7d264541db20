/*
 * Global settings, saved to and loaded from JSON by SaveAndLoad. Fields tagged OptionalField with
 * VersionAdded 2 are marked as added in version 2 of the serialized form.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class GSettings
{
    public static GSettings instance = new GSettings();

    public bool mute;
    public bool showAds = true;
    public bool gPlayAutomaticLogin = true;
    [OptionalField(VersionAdded = 2)]
    public int startCount;
    [OptionalField(VersionAdded = 2)]
    public bool stopRateAsk;
    [OptionalField(VersionAdded = 2)]
    public int nextRateAsk = 4;
    [OptionalField(VersionAdded = 2)]
    public bool instructionsShown;
}
