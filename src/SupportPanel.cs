/*
 * Component with empty Start and Update; it has no effect.
 */
using UnityEngine;

public class SupportPanel : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
