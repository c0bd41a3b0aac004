/*
 * Streams map chunks along the x axis. Five chunks are created at start. Each time the car passes
 * the current boundary, one random chunk is added one separation beyond the last and the oldest is
 * destroyed. posicioMapa tracks the last chunk's x, and ultimMapa tracks the boundary.
 */
using System.Collections.Generic;
using UnityEngine;

public class controlMapes : MonoBehaviour
{
    public GameObject[] mapa;
    public GameObject cotxe;
    public float separacio;
    float posicioMapa;
    float ultimMapa;
    int mapesActius = 5;
    bool ferOperacio = true;
    bool crearSpawn = true;
    Transform tranformcotxe;
    List<GameObject> arrayMapa;
    void Awake()
    {
        arrayMapa = new List<GameObject>();
        tranformcotxe = cotxe.transform;
        cargarMapa();
    }
    void Update()
    {
        // The boundary moves forward one separation per swap. Starting from 0 with separacio 20,
        // it becomes 20 on the first frame; once the car's x exceeds 20 a swap happens, and the
        // next frame raises it to 40.
        if (ferOperacio)
        {
            ultimMapa = ultimMapa + separacio;
            ferOperacio = false;
        }
        if (tranformcotxe.position.x > ultimMapa)
        {
            cargarUnMapa();
            // Removing index 0 drops the oldest chunk, which keeps the count at five.
            eliminarMapa(0);
            ferOperacio = true;
        }
    }
    void cargarMapa()
    {
        GameObject mapaGameObject;
        for (int i = 0; i < mapesActius; i++)
        {
            // The first chunk is always mapa[0] at the origin. The other four are random prefabs
            // at separacio, 2*separacio and so on.
            if (crearSpawn)
            {
                mapaGameObject = Instantiate(mapa[0]);
                mapaGameObject.transform.position = new Vector3(0, 0, 0);
                arrayMapa.Add(mapaGameObject);
                crearSpawn = false;
            }
            else
            {
                posicioMapa = posicioMapa + separacio;
                int mapaRandom = Random.Range(0, mapa.Length);
                mapaGameObject = Instantiate(mapa[mapaRandom]);
                mapaGameObject.transform.position = new Vector3(posicioMapa, 0, 0);
                arrayMapa.Add(mapaGameObject);
            }
        }
    }
    void cargarUnMapa()
    {
        posicioMapa = posicioMapa + separacio;
        GameObject mapaGameObject;
        int mapaRandom = Random.Range(0, mapa.Length);
        mapaGameObject = Instantiate(mapa[mapaRandom]);
        mapaGameObject.transform.position = new Vector3(posicioMapa, 0, 0);
        arrayMapa.Add(mapaGameObject);
    }
    void eliminarMapa(int mapaEliminat)
    {
        Destroy(arrayMapa[mapaEliminat]);
        arrayMapa.Remove(arrayMapa[mapaEliminat]);
    }
}
