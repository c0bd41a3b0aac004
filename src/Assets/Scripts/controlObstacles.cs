/*
 * Keeps this trigger 40 units behind the car and destroys every object that enters it.
 */
using UnityEngine;

public class controlObstacles : MonoBehaviour
{
    public GameObject cotxe;
    Transform tranformcotxe;
    float copiaPosicio;
    void Awake()
    {
        tranformcotxe = cotxe.transform;
    }
    void Update()
    {
        // For example, a car at x 100 places the trigger at x 60.
        copiaPosicio = tranformcotxe.position.x - 40;
        Vector3 posicionobstacle = new Vector3(copiaPosicio, -1.11f, 0);
        gameObject.transform.position = posicionobstacle;
    }

    private void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
