/*
 * Moves the object forward along its x axis each frame. The speed grows by 0.8 each time x passes
 * a threshold that starts at 100 and rises by 50, and stops growing once speed + 0.02 exceeds 21;
 * from 10 that is after 14 steps, at 21.2. It keeps the best whole x in "record", shows a marker
 * at the saved record and removes it 0.5 s after the record is first passed. The current x is
 * saved as "ultima" on every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class controlMoviment : MonoBehaviour
{
    float speedCotxe = 10.0f;
    float Dificultat = 100f;
    int record;
    public GameObject recordCarretera;
    GameObject MostraRecord;
    float posicioRecord = -3.87f;
    bool superaRecord = true;
    void Awake()
    {
        record = PlayerPrefs.GetInt("record");
        MostraRecord = Instantiate(recordCarretera);
        MostraRecord.transform.position = new Vector3(record, posicioRecord, -0.77f);
    }
    void Update()
    {
        float velocitat = speedCotxe + 0.02f;
        if (gameObject.transform.position.x >= Dificultat)
        {
            if (velocitat<=21)
            {
                speedCotxe = speedCotxe + 0.8f;

            }
            Dificultat = Dificultat + 50f;
        }
        transform.Translate((velocitat) * Time.deltaTime, 0, 0);
        if (record <= gameObject.transform.position.x)
        {
            record = ((int)gameObject.transform.position.x);
            PlayerPrefs.SetInt("record", record);
            if (superaRecord)
            {
                StartCoroutine(eliminaRecord(MostraRecord));
                superaRecord = false;
            }
        }
        PlayerPrefs.SetInt("ultima", ((int)gameObject.transform.position.x));
    }
    internal static IEnumerator eliminaRecord(GameObject gameObject)
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
