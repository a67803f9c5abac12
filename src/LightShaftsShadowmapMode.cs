/*
 * Enumerates two modes: Dynamic (value 0, the default) and Static.
 */
using UnityEngine;

public enum LightShaftsShadowmapMode {
    Dynamic,
    Static
}
