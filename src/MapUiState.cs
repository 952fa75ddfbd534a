/*
 * Per-map flag that MapManager.GoTo reads to hide or show the in-game GUI.
 */
using UnityEngine;

public class MapUiState : MonoBehaviour
{
    public bool hideGui;
}
