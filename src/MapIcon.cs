/*
 * Holds a hover AudioSource reference and has no behavior of its own.
 */
using TMPro;
using UnityEngine;

public class MapIcon : MonoBehaviour
{
    public AudioSource hoverSound;
}
