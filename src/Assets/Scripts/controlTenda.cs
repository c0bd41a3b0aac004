/*
 * Runs the shop screen. Awake builds a classCotxe list from the matching cotxes and preus arrays,
 * reading ownership from the PlayerPrefs keys "Cotxe i" == "si", and shows entry 0. The dreta and
 * esquerra buttons replace the displayed instance with the next or previous entry. comprarCotxe
 * saves the shown index as "idCotxe" when it is owned or affordable and deducts the price only on
 * first purchase. Update refreshes the money label from PlayerPrefs, shows "Free" for owned
 * entries and retries the video until it succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class controlTenda : MonoBehaviour
{
    int countDiners;
    int countCotxes;
    int posicioArray;
    GameObject cotxe;
    int idCotxe;
    string comprat;
    List<int> idCotxeComprat;
    public GameObject[] cotxes;
    /// <summary>
    /// Read at the same index as cotxes, so it needs at least as many entries or Awake throws.
    /// </summary>
    public int[] preus;
    public Text dinero;
    public Text preu;
    public AudioClip soBoto;
    public AudioClip soEsPotComprar;
    public AudioClip soNoEsPotComprar;
    public string appId;
    public string vidioId;
    private AdScript admob;
    List<classCotxe> arrayTenda;
    bool mostraVidio = true;
    private void Awake()
    {
        admob = new AdScript();
        arrayTenda = new List<classCotxe>();
        idCotxeComprat = new List<int>();
        // Rewritten on every load, so entry 0 is always owned and can be chosen with no money.
        PlayerPrefs.SetString("Cotxe 0", "si");
        countDiners = PlayerPrefs.GetInt("Diners");
        dinero.text = countDiners.ToString();
        for (int i = 0; i < cotxes.Length; i++)
        {
            comprat = PlayerPrefs.GetString("Cotxe " + i);
            if (comprat == "si")
            {
                classCotxe cotxeArray = new classCotxe(i, cotxes[i], preus[i], true);
                arrayTenda.Add(cotxeArray);
            }
            else
            {
                classCotxe cotxeArray = new classCotxe(i, cotxes[i], preus[i], false);
                arrayTenda.Add(cotxeArray);
            }
        }
        // The last valid index; with 5 prefabs it is 4, the upper stop for dreta. With an empty
        // cotxes it becomes -1 and the arrayTenda[0] access below throws.
        countCotxes = arrayTenda.Count - 1;
        // posicioArray starts at 0, so the shop always opens on the first entry, not on the saved
        // selection.
        crearCotxe(posicioArray);
        preu.text = arrayTenda[posicioArray].getsetPreu.ToString();
    }
    // Update is called once per frame
    void Update()
    {
        // comprarCotxe writes the new total only to PlayerPrefs; this reread updates countDiners
        // and the label on the next frame.
        countDiners = PlayerPrefs.GetInt("Diners");
        dinero.text = countDiners.ToString();
        if (arrayTenda[posicioArray].getsetComprat)
        {
            // Runs after crearCotxe has written the numeric price, so owned entries show "Free"
            // from the first frame they are displayed.
            preu.text = "Free";
        }
        if (mostraVidio)
        {
            // Called every frame until it returns true, then never again while this object lives.
            if (admob.MostrarVidio(appId, vidioId))
            {
                mostraVidio = false;
            }
        }
    }
    public void comprarCotxe()
    {
        // Owned entries pass whatever the balance. With 30 money and a price of 50, an owned entry
        // is selected for free, while an unowned one only plays the rejection sound.
        if (countDiners >= arrayTenda[posicioArray].getsetPreu || arrayTenda[posicioArray].getsetComprat)
        {
            // Saved before any deduction; controlCotxe reads this key in its Awake.
            PlayerPrefs.SetInt("idCotxe", posicioArray);
            if (!arrayTenda[posicioArray].getsetComprat)
            {
                PlayerPrefs.SetString("Cotxe " + posicioArray, "si");
                // With 120 money and a price of 50, 70 is saved; the ownership key is written too,
                // so the entry stays free after a reload.
                int dinersRestants = countDiners - arrayTenda[posicioArray].getsetPreu;
                arrayTenda[posicioArray].getsetComprat = true;
                PlayerPrefs.SetInt("Diners", dinersRestants);
            }
            cargarSo(soEsPotComprar);
        }
        else
        {
            cargarSo(soNoEsPotComprar);
        }
    }
    void cargarCotxe(int arrayPosicio, string botoNom)
    {

        switch (botoNom)
        {
            case "dreta":
                // At the last index nothing changes and the rejection sound plays; there is no
                // wrap-around.
                if (posicioArray != countCotxes)
                {
                    Destroy(cotxe);
                    posicioArray++;
                    crearCotxe(posicioArray);
                    cargarSo(soBoto);
                }
                else
                {
                    cargarSo(soNoEsPotComprar);
                }

                break;
            case "esquerra":
                if (posicioArray != 0)
                {
                    Destroy(cotxe);
                    posicioArray--;
                    crearCotxe(posicioArray);
                    cargarSo(soBoto);
                }
                else
                {
                    cargarSo(soNoEsPotComprar);
                }
                break;
        }
    }
    /// <summary>
    /// Shows one entry at a fixed pose and scale. The cotxe field keeps only the newest instance,
    /// so callers must destroy the old one first, as cargarCotxe does.
    /// </summary>
    void crearCotxe(int posicio)
    {
        preu.text = arrayTenda[posicio].getsetPreu.ToString();
        cotxe = Instantiate(arrayTenda[posicio].getsetCoche);
        Vector3 posicioCotxe = new Vector3(-2.53f, 0.5f, 1.95f);
        Quaternion rotationCotxe = Quaternion.Euler(0, 180.02f, 0);
        cotxe.transform.SetPositionAndRotation(posicioCotxe, rotationCotxe);
        cotxe.transform.localScale = new Vector3(2.3612f, 2.3612f, 2.3612f);
    }
    public void dreta()
    {
        cargarCotxe(posicioArray, "dreta");
    }
    public void esquerra()
    {
        cargarCotxe(posicioArray, "esquerra");
    }
    public void CargaMapa(string nom)
    {
        cargarSo(soBoto);
        // The flag is set on the AdScript instance before the scene named nom replaces this one.
        admob.uCop = true;
        SceneManager.LoadScene(nom);
    }
    void cargarSo(AudioClip so)
    {
        AudioSource.PlayClipAtPoint(so, transform.position);
    }
}
