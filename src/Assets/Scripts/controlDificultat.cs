/*
 * Spawns the obstacles, coins and birds and tightens the pacing as the car advances. Awake starts
 * four endless coroutines; each waits tempsPerComensar and then spawns at posicioEnemic, which
 * Update sets every frame to the car's x + 90. Two coroutines place enemies on the z values in
 * their own arrays, one lays coin rows and one places birds at a fixed point. Whenever the car's x
 * reaches controlardificultat, Update lowers tempsSeguentEnemic and raises the threshold. The
 * spawners read the interval on every loop, so each change applies from their next wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class controlDificultat : MonoBehaviour
{
    public GameObject[] enemics;
    public GameObject monedes;
    public GameObject cotxe;
    public GameObject upLevel;
    public GameObject maxLevel;
    public GameObject ocell;
    public float tempsPerComensar;
    public float tempsSeguentEnemic;
    public int numeroMonedesSeguides;
    public float tempsDeEsperaPerLaSeguentRondaDeMonedes;
    public float tempsDeEsperaPerElSeguentOcell;
    /// <summary>
    /// Distance threshold for the next difficulty step; it starts at 120, grows by 50 per step, and
    /// once by an extra 500.
    /// </summary>
    float controlardificultat = 120;
    float[] randomPosicioEnemicSentitCorrecte = { -1.47f, -2.96f };
    float[] randomPosicioEnemicSentitContrari = { 1.47f, -0.04f };
    float[] randomPosicioMoneda = { -2.93f, -1.48f, 0.08f, 1.3f };
    private float separacioDeMonedes = 0.2f;
    float posicioEnemic;
    float aumentaDificultat;
    float calcularSeparacioEnemic;
    float posicioMesU = -3.42f;
    bool ultimasuma = true;
    bool unCopMes;
    void Awake()
    {
        StartCoroutine(spawnEnemicSentitCorrecte());
        StartCoroutine(spawnEnemicSentitContrari());
        StartCoroutine(spawnmonedes());
        StartCoroutine(spawnOcell());
        calcularSeparacioEnemic = tempsSeguentEnemic + 0.8f;
    }
    // Update is called once per frame
    void Update()
    {
        posicioEnemic = cotxe.transform.position.x + 90;
        aumentaDificultat = cotxe.transform.position.x;
        // Worked example with tempsSeguentEnemic at 0.85: at x 120, 170, 220, 270 and 320 the
        // interval drops by 0.1 to about 0.35 and upLevel shows. At 370 it is below 0.4, so the
        // threshold jumps to 920. At 920 unCopMes applies one last 0.12 cut to about 0.23 and
        // shows maxLevel. After that each pass only adds 50. At most one step happens per frame.
        if (aumentaDificultat >= controlardificultat)
        {
            if (unCopMes)
            {
                tempsSeguentEnemic -= 0.12f;
                unCopMes = false;
                mostraLevel(maxLevel);
            }
            if (tempsSeguentEnemic >= 0.4f)
            {
                tempsSeguentEnemic -= 0.1f;

                mostraLevel(upLevel);
            }
            else if (ultimasuma)
            {
                // Together with the +50 below, this moves the next step 550 further along;
                // ultimasuma ensures the jump happens once.
                controlardificultat += 500;
                ultimasuma = false;
                unCopMes = true;
            }
            controlardificultat += 50;
        }
    }
    void mostraLevel(GameObject level)
    {
        level.SetActive(true);
        StartCoroutine(mostraNouLvl(level));
    }
    IEnumerator spawnEnemicSentitContrari()
    {
        yield return new WaitForSeconds(tempsPerComensar);
        while (true)
        {
            // Random.Range with ints excludes the upper bound, so any element of the array can be
            // chosen.
            Vector3 spawn = new Vector3(posicioEnemic, -3.37f, randomPosicioEnemicSentitContrari[UnityEngine.Random.Range(0, randomPosicioEnemicSentitContrari.Length)]);
            Quaternion rotation = Quaternion.Euler(0, 180, 0);
            // The prefab is also picked at random from enemics; an empty array makes Range return
            // 0 and the indexing throw.
            Instantiate(enemics[UnityEngine.Random.Range(0, enemics.Length)], spawn, rotation);
            yield return new WaitForSeconds(tempsSeguentEnemic);
        }
    }
    IEnumerator spawnEnemicSentitCorrecte()
    {
        yield return new WaitForSeconds(tempsPerComensar);
        while (true)
        {
            Vector3 spawn = new Vector3(posicioEnemic, -3.37f, randomPosicioEnemicSentitCorrecte[UnityEngine.Random.Range(0, randomPosicioEnemicSentitCorrecte.Length)]);
            Quaternion rotation = Quaternion.Euler(0, 180, 0);
            Instantiate(enemics[UnityEngine.Random.Range(0, enemics.Length)], spawn, rotation);
            yield return new WaitForSeconds(tempsSeguentEnemic);
        }
    }
    IEnumerator spawnmonedes()
    {
        yield return new WaitForSeconds(tempsPerComensar);
        while (true)
        {
            // One z is chosen per round, so all coins in the round share a line.
            float posicioMonedaSeguida = randomPosicioMoneda[UnityEngine.Random.Range(0, randomPosicioMoneda.Length)];
            for (int i = 0; i < numeroMonedesSeguides; i++)
            {
                // x is read again for each coin, so with 0.2 s gaps the coins spread out along x
                // as the car advances.
                Vector3 spawn = new Vector3(posicioEnemic, -3.63f, posicioMonedaSeguida);
                Quaternion rotation = Quaternion.Euler(0, 0, 0);
                Instantiate(monedes, spawn, rotation);
                yield return new WaitForSeconds(separacioDeMonedes);
            }
            yield return new WaitForSeconds(tempsDeEsperaPerLaSeguentRondaDeMonedes);
        }
    }
        /// <summary>
        /// Hides the level banner 0.7 s after mostraLevel shows it.
        /// </summary>
        IEnumerator mostraNouLvl(GameObject gameObject)
    {
        yield return new WaitForSeconds(0.7f);
        gameObject.SetActive(false);
    }

   IEnumerator spawnOcell()
    {
        yield return new WaitForSeconds(tempsPerComensar);
        while (true)
        {
            // Birds always appear at the same y and z, the same values controlCotxe uses while
            // pinning them.
            Vector3 spawn = new Vector3(posicioEnemic, 0.114f, -0.75f);
            Quaternion rotation = Quaternion.Euler(0, 0, 0);
            Instantiate(ocell, spawn, rotation);
            yield return new WaitForSeconds(tempsDeEsperaPerElSeguentOcell);
        }
    }
}
