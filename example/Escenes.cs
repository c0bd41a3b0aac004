// What Unity's editor would hold for the game: the prefabs, made once and shared by every scene,
// and the scenes, built from blank placeholder objects with the scripts attached and their fields
// set as the editor would set them. There is no art: a placeholder is a named object, with a box
// collider where the game needs one to touch something.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's prefabs once, when the class is first used, and describes each scene as a
/// method that creates the scene's objects and fills in their scripts' fields. Registra puts those
/// methods in Host.scenes by name, and Host.Load runs one after clearing the previous scene. Every
/// object made with new GameObject inside a builder joins the loaded scene. Prefabs from
/// Host.Prefab stay outside it and only act through their clones. Caixa is the shared step that
/// tags an object and gives it a collision box, both for the prefabs here and for the scene objects
/// that must touch something.
/// </summary>
public static class Escenes
{
    /// <summary>
    /// The same identifier is handed to the menu and to the shop, the two scripts that take one.
    /// </summary>
    const string appId = "carretera-app";
    /// <summary>
    /// Shared by the game scene, where the player's script receives it, and by the shop, whose
    /// price array has one entry for each of these three.
    /// </summary>
    public static readonly GameObject[] cotxes = { Host.Prefab("cotxe0"), Host.Prefab("cotxe1"), Host.Prefab("cotxe2") };
    /// <summary>
    /// The menu and the game both space these 20 apart, so both scenes lay the same three maps out
    /// over the same length.
    /// </summary>
    public static readonly GameObject[] mapes = { Host.Prefab("mapa0"), Host.Prefab("mapa1"), Host.Prefab("mapa2") };
    /// <summary>
    /// Tagged "enemic" with a 2×1×1 box, at speeds 3 and 4. The menu receives this same array as
    /// its own cars.
    /// </summary>
    public static readonly GameObject[] enemics = { Enemic("enemic0", 3), Enemic("enemic1", 4) };
    public static readonly GameObject moneda = Moneda();
    /// <summary>
    /// The tall 1×9×6 box gives it a much larger reach than the other prefabs.
    /// </summary>
    public static readonly GameObject ocell = Caixa(Host.Prefab("ocell"), "ocell", 1, 9, 6);
    static readonly GameObject boom = Host.Prefab("boom"), mesU = Host.Prefab("mesU");
    static readonly GameObject explosioOcell = Host.Prefab("explosioOcell"), recordCarretera = Host.Prefab("recordCarretera");

    /// <summary>
    /// Must run before Host.Load, which looks the scene up in this dictionary and throws
    /// KeyNotFoundException for a name that is not there.
    /// </summary>
    public static void Registra()
    {
        Host.scenes["menu"] = Menu;
        Host.scenes["joc"] = Joc;
        Host.scenes["tenda"] = Tenda;
        Host.scenes["explosio"] = Explosio;
    }

    /// <summary>
    /// The mover is added to the prefab itself, so every clone is given its own copy of it with the
    /// speed already set.
    /// </summary>
    static GameObject Enemic(string name, float speed)
    {
        GameObject enemic = Caixa(Host.Prefab(name), "enemic", 2, 1, 1);
        enemic.AddComponent<obstaculoMovimiento>().Speed = speed;
        return enemic;
    }

    static GameObject Moneda()
    {
        GameObject moneda = Caixa(Host.Prefab("moneda"), "money", 1, 1, 1);
        moneda.AddComponent<controlRotacio>().velocitat = 180;
        return moneda;
    }

    /// <summary>
    /// Changes and returns the same object, so it can wrap a constructor call inline. The size is
    /// the box's full extent, centred on the object's position.
    /// </summary>
    static GameObject Caixa(GameObject gameObject, string tag, float x, float y, float z)
    {
        gameObject.tag = tag;
        gameObject.AddComponent<Collider>().size = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// The public GameObject constructor adds the object to the current scene. Call this only from
    /// inside a scene builder, after Load has cleared the previous scene's objects.
    /// </summary>
    static T Nou<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Starts inactive, so Load wakes none of it and Exemple does not list it as shown until a
    /// script activates it.
    /// </summary>
    static GameObject Amagat(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static AudioClip So(string name) => new AudioClip { name = name };

    /// <summary>
    /// The button object takes the given name, which is the name the click command looks buttons up
    /// by.
    /// </summary>
    static void Boto(string name, UnityAction click) => Nou<Button>(name).onClick.AddListener(click);

    static void Menu()
    {
        controlMenu menu = Nou<controlMenu>("controlMenu");
        menu.mapes = mapes;
        menu.separaMapa = 20;
        menu.cotxes = enemics;
        menu.textRecord = Nou<Text>("textRecord");
        menu.soBoto = So("soBoto");
        menu.appId = appId;
        menu.bannerId = "menu-banner";
        // One box just before the first map and one 3 units past the last: with 3 maps spaced 20
        // apart, that puts them at x = -17 and x = 3*20+3 = 63.
        foreach (float x in new[] { -17f, mapes.Length * menu.separaMapa + 3 })
            Caixa(Nou<eliminarMenu>("eliminarMenu").gameObject, "Untagged", 1, 10, 10).transform.position = new Vector3(x, -3.35f, 0);
        // The scene names passed here must match keys registered in Registra.
        Boto("jugar", () => menu.CargaMapa("joc"));
        Boto("tenda", () => menu.CargaMapa("tenda"));
    }

    static void Joc()
    {
        // Made with new GameObject and not from a prefab, so it is in the scene and awake from the
        // start. It is tagged "Player" and has a 2×1×1 box.
        GameObject jugador = Caixa(new GameObject("jugador"), "Player", 2, 1, 1);
        jugador.AddComponent<Animation>();
        controlCotxe cotxe = jugador.AddComponent<controlCotxe>();
        cotxe.cotxes = cotxes;
        cotxe.soMoneda = So("soMoneda");
        cotxe.soCotxe = So("soCotxe");
        cotxe.soOcell = So("soOcell");
        cotxe.boom = boom;
        cotxe.mesU = mesU;
        cotxe.explosioOcell = explosioOcell;
        cotxe.pito = Nou<Button>("pito");
        cotxe.esquerra = Nou<Image>("esquerra");
        cotxe.dret = Nou<Image>("dret");
        jugador.AddComponent<controlMoviment>().recordCarretera = recordCarretera;

        controlCanvas canvas = Nou<controlCanvas>("canvas");
        canvas.distancia = Nou<Text>("distancia");
        canvas.diners = Nou<Text>("diners");
        canvas.record = Nou<Text>("record");
        // The canvas, the map spawner, the difficulty control and the cleaner all refer to this
        // one player object.
        canvas.cotxe = jugador;

        controlMapes carretera = Nou<controlMapes>("controlMapes");
        carretera.mapa = mapes;
        carretera.separacio = 20;
        carretera.cotxe = jugador;

        controlDificultat dificultat = Nou<controlDificultat>("controlDificultat");
        dificultat.enemics = enemics;
        dificultat.monedes = moneda;
        dificultat.ocell = ocell;
        dificultat.cotxe = jugador;
        // Both start hidden, so they appear in Exemple's "showing" list only once a script
        // activates them.
        dificultat.upLevel = Amagat("upLevel");
        dificultat.maxLevel = Amagat("maxLevel");
        dificultat.tempsPerComensar = 3;
        dificultat.tempsSeguentEnemic = 1.5f;
        dificultat.numeroMonedesSeguides = 5;
        dificultat.tempsDeEsperaPerLaSeguentRondaDeMonedes = 2;
        dificultat.tempsDeEsperaPerElSeguentOcell = 8;

        controlObstacles netejador = Nou<controlObstacles>("controlObstacles");
        netejador.cotxe = jugador;
        // The cleaner is also given a 1×10×10 box, placed at x = -40.
        Caixa(netejador.gameObject, "Untagged", 1, 10, 10).transform.position = new Vector3(-40, -1.11f, 0);
    }

    static void Tenda()
    {
        controlTenda tenda = Nou<controlTenda>("controlTenda");
        tenda.cotxes = cotxes;
        // One price for each of the three cars in cotxes.
        tenda.preus = new[] { 0, 5, 10 };
        tenda.dinero = Nou<Text>("dinero");
        tenda.preu = Nou<Text>("preu");
        tenda.soBoto = So("soBoto");
        tenda.soEsPotComprar = So("soEsPotComprar");
        tenda.soNoEsPotComprar = So("soNoEsPotComprar");
        tenda.appId = appId;
        tenda.vidioId = "tenda-video";
        // Method groups bound to this tenda instance, so a click calls the script directly.
        Boto("esquerra", tenda.esquerra);
        Boto("dreta", tenda.dreta);
        Boto("comprar", tenda.comprarCotxe);
        Boto("menu", () => tenda.CargaMapa("menu"));
    }

    static void Explosio()
    {
        ExplosionControl control = Nou<ExplosionControl>("ExplosionControl");
        // Three objects start hidden and wall1 starts shown. All four names are in the list that
        // Exemple reports.
        control.explosion1 = Amagat("explosion1");
        control.explosion2 = Amagat("explosion2");
        control.wall2 = Amagat("wall2");
        control.wall1 = new GameObject("wall1");
    }
}
