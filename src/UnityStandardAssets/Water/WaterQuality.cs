/*
 * Three quality levels whose values rise from Low 0 to High 2.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0,
    }
}
