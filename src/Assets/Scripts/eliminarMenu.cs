/*
 * Destroys every object that enters this trigger.
 */
using UnityEngine;

public class eliminarMenu : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
