// Replaces part of NGUI, the UI library: a texture widget, which draws nothing here.
using UnityEngine;

public class UITexture : MonoBehaviour {
}
