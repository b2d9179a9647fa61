/*
 * Lists game events, such as level results, launches and store or social opens, as enum values.
 */
using UnityEngine;

public enum flurryEnum {
    /// <summary>
    /// Values count from zero in declaration order, so reordering members renumbers them.
    /// </summary>
    LEVEL_LOSE,
    LEVEL_WIN,
    NUKES_LAUNCHED,
    START_LEVEL,
    OPEN_RAM_STORE,
    OPEN_FACEBOOK,
    OPEN_TWITTER,

}
