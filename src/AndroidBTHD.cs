using System;
using UnityEngine;

/// <summary>
/// Enum which contains the two HD supported controllers on Android.
/// </summary>
public enum AndroidBTHD {
    /// <summary>
    /// The OUYA controller.
    /// </summary>
    OuyaController,
    /// <summary>
    /// The MOGAPro_B Bluetooth Controller
    /// </summary>
    MogaProB
}
