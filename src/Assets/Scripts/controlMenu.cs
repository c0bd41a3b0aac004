/*
 * Builds the menu scene. It places every map prefab end to end, shows the saved record, requests a
 * banner ad and keeps spawning random cars in both directions. A button then loads a scene by
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class controlMenu : MonoBehaviour
{
    public GameObject[] mapes;
    public float separaMapa;
    public GameObject[] cotxes;
    public Text textRecord;
    public AudioClip soBoto;
    GameObject mapa;
    GameObject cotxe;
    float posicio;
    float[] sentitCorecte = { -1.46f, -3.11f };
    float[] sentotContrari = { 0.04f, 1.57f };
    int record;
    int resultat;
    public string appId;
    public string bannerId;
    private AdScript admob;
    void Awake()
    {
        admob = new AdScript();
        admob.MostrarBanner(appId, bannerId);
        for (int i = 0; i < mapes.Length; i++)
        {
            mapa = Instantiate(mapes[i]);
            mapa.transform.position = new Vector3(posicio, 0, 0);
            // After the loop, posicio is the x just past the last map. For example, three maps
            // with separaMapa 20 sit at 0, 20 and 40, leaving 60, which becomes the spawn x for
            // oncoming cars.
            posicio = separaMapa + posicio;
        }
        record = PlayerPrefs.GetInt("record");
        resultat = PlayerPrefs.GetInt("ultima");
        // "New record" appears when the last score reached or beat the stored record, ties
        // included.
        if (record <= resultat)
        {
            textRecord.text = "New record : " + record;
        }
        else
        {
            textRecord.text = "Record : " + record;
        }
        StartCoroutine(sentitContrari(posicio));
        StartCoroutine(sentitCorrecte());
    }
    IEnumerator sentitContrari(float spawnPosicio)
    {
        while (true)
        {
            // Oncoming cars spawn at the far end rotated 180 degrees in a random lane z, one every
            // 7 seconds, without end.
            Vector3 spawn = new Vector3(spawnPosicio, -3.35f, sentotContrari[Random.Range(0, sentotContrari.Length)]);
            Quaternion rotation = Quaternion.Euler(0, 180, 0);
            cotxe = cotxes[Random.Range(0, cotxes.Length)];
            Instantiate(cotxe, spawn, rotation);
            yield return new WaitForSeconds(7f);
        }
    }
    IEnumerator sentitCorrecte()
    {
        while (true)
        {
            // Forward cars spawn at x -14.5 facing ahead, also in a random lane and also every 7
            // seconds.
            Vector3 spawn = new Vector3(-14.5f, -3.35f, sentitCorecte[Random.Range(0, sentitCorecte.Length)]);
            Quaternion rotation = Quaternion.Euler(0, 0, 0);
            cotxe = cotxes[Random.Range(0, cotxes.Length)];
            Instantiate(cotxe, spawn, rotation);
            yield return new WaitForSeconds(7f);
        }
    }
    public void CargaMapa(string nom)
    {
        // Only loading the "tenda" scene plays the button sound.
        if (nom.Equals("tenda"))
        {
            cargarSo(soBoto);
        }
        SceneManager.LoadScene(nom);
    }
    void cargarSo(AudioClip so)
    {
        AudioSource.PlayClipAtPoint(so, transform.position);
    }
}
