/*
 * Refreshes the HUD every frame with the car's distance and the money and record reread from
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class controlCanvas : MonoBehaviour
{
    public Text distancia;
    public Text diners;
    public Text record;
    float mostraDistancia;
    public GameObject cotxe;
    Transform tranformcotxe;
    int countDiners;
    int countRecord;
    void Awake()
    {
        tranformcotxe = cotxe.transform;
        // These reads are overwritten on every frame by Update.
        countDiners = PlayerPrefs.GetInt("Diners");
        countRecord = PlayerPrefs.GetInt("record");
    }
    // Update is called once per frame
    void Update()
    {
        countDiners = PlayerPrefs.GetInt("Diners");
        countRecord = PlayerPrefs.GetInt("record");
        mostraDistancia = tranformcotxe.position.x;
        // Distance is the car's x rounded to whole metres, e.g. 12.6 shows as "13 m".
        distancia.text = mostraDistancia.ToString("f0") + " m";
        diners.text = countDiners + " ";
        record.text = countRecord + " m";
    }
}
