/*
 * Drives the player object from input and collisions. Awake instantiates the prefab picked by the
 * saved "idCotxe" index as a child, places this object at the start position, loads the saved
 * money total and hooks the button. While actiu is true, Update first consumes a pending button
 * press, which runs pitoCotxe; otherwise a finished tap on the left or right half of the screen
 * steps the z position one slot through moureLateral. Objects tagged "ocell" are collected and
 * pinned to the child's x until pitoCotxe destroys them. A "money" trigger adds to the saved
 * total, and an "enemic" trigger swaps the child for the boom instance, clears actiu and loads
 * "menu" after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class controlCotxe : MonoBehaviour
{
    /// <summary>
    /// Indexed by the saved "idCotxe" value; PlayerPrefs.GetInt returns 0 when the key is absent,
    /// so the first prefab is used by default, and an index past the array end throws in Awake.
    /// </summary>
    public GameObject[] cotxes;
    public AudioClip soMoneda;
    public GameObject boom;
    public GameObject mesU;
    public GameObject explosioOcell;
    public AudioClip soCotxe;
    public AudioClip soOcell;
    public Button pito;
    int idCotxe;
    float inici;
    int countDiners;
    private GameObject cotxe;
    private Vector3 movement;
    GameObject ocellGameObject;
    /// <summary>
    /// Holds every "ocell" object touched, in order; each frame Update keeps them at the child's x,
    /// and pitoCotxe destroys them and empties the list.
    /// </summary>
    List<GameObject> arrayOcell;
    public Image esquerra;
    public Image dret;
    /// <summary>
    /// Starts true and becomes false on the first "enemic" hit, which stops input handling, money
    /// pickup and bird pinning.
    /// </summary>
    bool actiu;
    bool ocellActiu;
    /// <summary>
    /// Set by the button listener and cleared by the next Update, so pitoCotxe always runs from
    /// inside Update.
    /// </summary>
    bool botoActiu;
    void Awake()
    {
        actiu = true;
        idCotxe = PlayerPrefs.GetInt("idCotxe");
        cotxe = cotxes[idCotxe];
        // From here on the field refers to the instance, not the prefab, so the Destroy on an
        // enemy hit removes only this copy.
        cotxe = Instantiate(cotxe);
        // With worldPositionStays false the instance keeps its prefab local offsets relative to
        // this object.
        cotxe.transform.SetParent(transform, false);
        // The z of -1.58 must equal the starting zPoscition; otherwise no tap branch would match
        // any slot.
        transform.position = new Vector3(0, -3.81f, -1.58f);
        countDiners = PlayerPrefs.GetInt("Diners");
        arrayOcell = new List<GameObject>();
        pito.onClick.AddListener(OnPointerClick);
    }
    // Update is called once per frame
    float zPoscition = -1.58f;
    void Update()
    {
        if (actiu)
        {
            // A button press wins over a tap in the same frame; the tap is then ignored.
            if (botoActiu)
            {
                pitoCotxe();
                botoActiu = false;
            }
            else if (Input.touchCount > 0)
            {
                // Only the first touch is read, and only on the frame it ends, so one tap gives at
                // most one step.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    Touch touch = Input.GetTouch(0);

                    // Screen.width / 2 is integer division; with a width of 1080 the split is 540,
                    // and a tap exactly at x = 540 matches neither side.
                    if (touch.position.x < (Screen.width / 2))
                    {
                        // Left taps go -3.12 → -1.58 → -0.13 → 1.2. The else-if chain makes sure
                        // only one step is taken even though zPoscition changes inside a branch,
                        // and at 1.2 nothing moves.
                        if (zPoscition == -0.13f)
                        {
                            GetComponent<Animation>().Play("esquerra");
                            zPoscition = 1.2f;
                            StartCoroutine(moureLateral(0.3f, 0.6f, 0.9f, 1.22f));
                        }
                        else if (zPoscition == -1.58f)
                        {
                            GetComponent<Animation>().Play("esquerra");
                            zPoscition = -0.13f;
                            StartCoroutine(moureLateral(-1.30f, -1f, -0.5f, -0.13f));
                        }
                        else if (zPoscition == -3.12f)
                        {
                            GetComponent<Animation>().Play("esquerra");
                            zPoscition = -1.58f;
                            StartCoroutine(moureLateral(-2.90f, -2.3f, -1.9f, -1.58f));
                        }
                        // Hidden after any left tap, including one made at the end slot.
                        esquerra.enabled = false;
                    }
                    if (touch.position.x > (Screen.width / 2))
                    {

                        // Right taps walk the same slots the other way: 1.2 → -0.13 → -1.58 →
                        // -3.12, with -3.12 as the end.
                        if (zPoscition == -1.58f)
                        {
                            GetComponent<Animation>().Play("dret");
                            zPoscition = -3.12f;
                            StartCoroutine(moureLateral(-1.9f, -2.3f, -2.9f, -3.12f));
                        }

                        else if (zPoscition == -0.13f)
                        {
                            GetComponent<Animation>().Play("dret");
                            zPoscition = -1.58f;
                            StartCoroutine(moureLateral(-0.4f, -0.8f, -1.2f, -1.58f));
                        }
                        else if (zPoscition == 1.2f)
                        {
                            GetComponent<Animation>().Play("dret");
                            zPoscition = -0.13f;
                            StartCoroutine(moureLateral(0.9f, 0.3f, -0.1f, -0.13f));
                        }
                        dret.enabled = false;
                    }
                }
            }
            if (ocellActiu)
            {
                for (int i = 0; i < arrayOcell.Count; i++)
                {
                    // Only x follows the child; y and z stay fixed at the bird's spawn height and
                    // z.
                    arrayOcell[i].transform.position = new Vector3(cotxe.transform.position.x, 0.114f, -0.75f);
                }
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Coins touched after a crash are ignored and stay in the scene.
        if (other.tag == "money" && actiu)
        {
            AudioSource.PlayClipAtPoint(soMoneda, transform.position);
            float posicioMesU = -2.36f;
            GameObject mUgameObject = Instantiate(mesU);
            // The +1 marker appears at the child's x and z at a fixed height and is destroyed
            // after 0.3 s.
            mUgameObject.transform.position = new Vector3(cotxe.transform.position.x, posicioMesU, cotxe.transform.position.z);
            StartCoroutine(eliminaObjecte(mUgameObject, 0.3f));
            Destroy(other.gameObject);
            countDiners++;
            // Saved on every coin, so the total persists even though the scene is reloaded after a
            // crash.
            PlayerPrefs.SetInt("Diners", countDiners);
        }
        if (other.tag == "enemic")
        {
            // The explosion, destruction and scene load happen only on the first hit; actiu is
            // cleared whatever its value.
            if (actiu == true)
            {
                Vector3 posicioCotxe = cotxe.transform.position;
                // The field is overwritten with the instance; this is safe only because the branch
                // runs at most once.
                boom = Instantiate(boom);
                boom.transform.SetParent(transform, false);
                // Moves this object to where the child was, so the boom child, parented with local
                // offsets, appears at the crash spot.
                transform.position = posicioCotxe;
                Destroy(cotxe);
                Destroy(other.gameObject);
                StartCoroutine(espera());
            }
            actiu = false;
        }
        if (other.tag == "ocell")
        {
            // Added whether or not actiu is set; each entry must still exist when Update and
            // pitoCotxe touch it.
            arrayOcell.Add(other.gameObject);
            ocellActiu = true;
        }
    }
    /// <summary>
    /// Sets z to four values at 0.03 s intervals, about 0.09 s in all. Because x and y are read
    /// again at each step, other movement along x carries on during the slide.
    /// </summary>
    IEnumerator moureLateral(float posicio1, float posicio2, float posicio3, float posicio4)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, posicio1);
        yield return new WaitForSeconds(0.03f);
        transform.position = new Vector3(transform.position.x, transform.position.y, posicio2);
        yield return new WaitForSeconds(0.03f);
        transform.position = new Vector3(transform.position.x, transform.position.y, posicio3);
        yield return new WaitForSeconds(0.03f);
        transform.position = new Vector3(transform.position.x, transform.position.y, posicio4);
    }
    /// <summary>
    /// The 0.5 s delay leaves time for the explosion to show before "menu" loads.
    /// </summary>
    IEnumerator espera()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("menu");
    }
    IEnumerator eliminaObjecte(GameObject U, float temps)
    {
        yield return new WaitForSeconds(temps);
        Destroy(U);
    }
    /// <summary>
    /// Plays the horn clip, then for each held bird spawns explosioOcell at its position and
    /// rotation, destroys it and plays soOcell. It then empties the list and turns off pinning. The
    /// pose is read before Destroy, so the explosion always has a valid source.
    /// </summary>
    public void pitoCotxe()
    {
        cargarSo(soCotxe);
        for (int i = 0; i < arrayOcell.Count; i++)
        {
            Vector3 ocell = arrayOcell[i].transform.position;
            Quaternion rotation = arrayOcell[i].transform.rotation;
            Instantiate(explosioOcell, ocell, rotation);
            Destroy(arrayOcell[i]);
            cargarSo(soOcell);
        }
        arrayOcell.Clear();
        ocellActiu = false;
    }
    void cargarSo(AudioClip so)
    {
        AudioSource.PlayClipAtPoint(so, transform.position);
    }
    /// <summary>
    /// Registered on the button in Awake; it only raises the flag, and Update does the work.
    /// </summary>
    public void OnPointerClick()
    {
        botoActiu = true;
    }
}
