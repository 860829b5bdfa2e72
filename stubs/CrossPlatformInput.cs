// A small replacement for Unity's Standard Assets cross-platform input.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput;

public static class CrossPlatformInputManager
{
    static readonly HashSet<string> buttons = new();
    static readonly Dictionary<string, float> axes = new();

    public static bool GetButton(string name) => buttons.Contains(name);
    public static void SetButtonDown(string name) => buttons.Add(name);
    public static void SetButtonUp(string name) => buttons.Remove(name);
    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    public static void SetAxis(string name, float value) => axes[name] = value;
}

/// <summary>
/// Unlike Standard Assets' TouchPad, this stub reads no touches and drives no axes.
/// </summary>
public class TouchPad : MonoBehaviour
{
    public float Xsensitivity = 1;
    public float Ysensitivity = 1;
    public int m_Id = -1;
}
