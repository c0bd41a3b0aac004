/*
 * Spins the object about its local up axis at velocitat degrees per second.
 */
using UnityEngine;

public class controlRotacio : MonoBehaviour
{
    public int velocitat;
    void Update()
    {
        transform.Rotate(Vector3.up * velocitat * Time.deltaTime);
    }
}
