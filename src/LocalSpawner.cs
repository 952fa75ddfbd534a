/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class LocalSpawner : MonoBehaviour
{
    private void Start()
    {
    }

    void Update()
    {
        
    }
}
