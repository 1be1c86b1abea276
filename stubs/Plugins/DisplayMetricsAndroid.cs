// Stand-in for the DisplayMetricsAndroid helper (Android display density): derived from the
// stand-in screen's dpi, with 160 dpi as density 1 as on Android.
using UnityEngine;

public static class DisplayMetricsAndroid
{
    public static float Density { get { return Screen.dpi / 160f; } }
    public static int DensityDPI { get { return (int)Screen.dpi; } }
    public static float ScaledDensity { get { return Density; } }
}
