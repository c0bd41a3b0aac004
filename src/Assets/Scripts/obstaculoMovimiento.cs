/*
 * Moves the object along its local x axis at Speed minus 0.2 units per second.
 */
using UnityEngine;
public class obstaculoMovimiento : MonoBehaviour
{
    public float Speed;
    Vector3 movement;
    void Update()
    {
        float velocitat = Speed - 0.2f;
        movement = new Vector3(velocitat * Time.deltaTime, 0, 0);
        transform.Translate(movement);
    }
}
