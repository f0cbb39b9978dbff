/*
 * Orbits the object about a fixed point at 2.5 degrees per second.
 */
using UnityEngine;

public class DayChanger : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        transform.RotateAround(new Vector3(529.9f,0,565.6f), Vector3.right, 2.5f*Time.deltaTime);
    }
}
