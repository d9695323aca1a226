using UnityEngine;

/// <summary>
/// Holds no logic; InGameUI only keeps a reference to it.
/// </summary>
public class Card : MonoBehaviour {
}
