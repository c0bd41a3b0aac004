// One test a job of the game, run as the example runs it: its scenes, its commands, and the same
// stand-in calls that the scripts make. The stand-in engine is shared state, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jocs
{
    /// <summary>
    /// Captures everything written to the console, so tests can assert on lines such as "ad: ..."
    /// and "sound: ...".
    /// </summary>
    readonly StringWriter sortida = new StringWriter();

    public Jocs()
    {
        // xUnit builds a new Jocs for each test, so each test gets its own empty writer.
        Console.SetOut(sortida);
        // Clears saved values so a record or money from an earlier test can't leak in; tests that
        // need values set them after this and before Host.Load.
        PlayerPrefs.DeleteAll();
        // A fixed seed makes random traffic placement repeat, which the exact positions asserted
        // below depend on.
        UnityEngine.Random.InitState(1);
        Escenes.Registra();
    }

    /// <summary>
    /// Commands run in the order given, for example "wait 1", "tap left", "click pito" or "key Q".
    /// </summary>
    static void Ordres(params string[] ordres)
    {
        foreach (string ordre in ordres)
            Exemple.Ordre(ordre);
    }

    /// <summary>
    /// Returns null when no object has that name, so the helpers built on it throw
    /// NullReferenceException rather than failing an assertion.
    /// </summary>
    static GameObject Objecte(string name) => Host.objects.FirstOrDefault(g => g.name == name);
    static Transform Jugador => Objecte("jugador").transform;
    static string Text(string name) => Objecte(name).GetComponent<Text>().text;
    static IEnumerable<string> Noms(string prefix) => Host.objects.Where(g => g.name.StartsWith(prefix)).Select(g => g.name);
    /// <summary>
    /// Keeps the order of Host.objects, and the sequence assertions on road pieces depend on that
    /// order.
    /// </summary>
    static IEnumerable<float> Trams() => Host.objects.Where(g => g.name.StartsWith("mapa")).Select(g => g.transform.position.x);
    /// <summary>
    /// The angle turns the object about the y axis; 180 is used to place an oncoming enemy.
    /// </summary>
    static GameObject Posa(GameObject prefab, float x, float y, float z, float angle = 0) =>
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.Euler(0, angle, 0));
    /// <summary>
    /// TrimEnd drops the final newline so Split doesn't yield an empty last element; the result is
    /// the most recent printed line.
    /// </summary>
    string Ultim() => sortida.ToString().TrimEnd().Split('\n').Last();

    [Fact]
    public void ElMenuMostraElBannerLaCarreteraElTransitIElRecord()
    {
        PlayerPrefs.SetInt("record", 50);
        PlayerPrefs.SetInt("ultima", 20);
        Host.Load("menu");
        Assert.Contains("ad: banner menu-banner shows at Bottom", sortida.ToString());
        Assert.Equal("Record : 50", Text("textRecord"));
        Assert.Equal(new[] { 0f, 20, 40 }, Trams());
        // Single throws unless exactly one enemy stands at that x, so this also checks the menu
        // spawns one car per side.
        GameObject contrari = Host.objects.Single(g => g.tag == "enemic" && g.transform.position.x == 60);
        GameObject correcte = Host.objects.Single(g => g.tag == "enemic" && g.transform.position.x == -14.5f);
        Ordres("wait 1");
        // After one second the car at 60 has moved toward lower x and the one at -14.5 toward
        // higher x, so the two lanes run in opposite directions.
        Assert.True(contrari.transform.position.x < 59 && correcte.transform.position.x > -13.5f);
        Ordres("wait 30");
        Assert.DoesNotContain(contrari, Host.objects);
        Assert.DoesNotContain(correcte, Host.objects);

        PlayerPrefs.SetInt("ultima", 50);
        Host.Load("menu");
        // With the last run equal to the record, the menu text switches to the new-record form.
        Assert.Equal("New record : 50", Text("textRecord"));
    }

    [Fact]
    public void ElsBotonsDelMenuObrenElJocILaTenda()
    {
        Host.Load("menu");
        Ordres("click jugar");
        Assert.Equal("joc", Host.scene);
        Host.Load("menu");
        Ordres("click tenda");
        Assert.Equal("tenda", Host.scene);
        Assert.Equal("sound: soBoto", Ultim());
    }

    [Fact]
    public void ElCotxeAvancaSolIAcceleraPassatsCentMetres()
    {
        Host.Load("joc");
        Ordres("wait 1");
        // One second from the start covers about 10.02 m within the 0.01 tolerance.
        Assert.Equal(10.02, Jugador.position.x, 0.01);
        Assert.Equal(new[] { "10 m", "0 ", "10 m" }, new[] { Text("distancia"), Text("diners"), Text("record") });
        Assert.Equal(10, PlayerPrefs.GetInt("record"));
        Assert.Equal(10, PlayerPrefs.GetInt("ultima"));

        // Moving the car past 100 m checks the faster pace: one more second then adds about 10.81
        // m.
        Jugador.position = new Vector3(100, -3.81f, -1.58f);
        Ordres("wait 1");
        Assert.Equal(110.81, Jugador.position.x, 0.01);
    }

    [Fact]
    public void ElsTocsCanvienUnCarrilFinsALesVores()
    {
        Host.Load("joc");
        Ordres("tap left", "wait 0.2");
        // One left tap from the starting lane at z -1.58 ends 0.2 s later at -0.13.
        Assert.Equal(-0.13, Jugador.position.z, 0.01);
        Assert.False(Objecte("esquerra").GetComponent<Image>().enabled);
        Assert.True(Objecte("dret").GetComponent<Image>().enabled);
        // Lanes run 1.2, -0.13, -1.58, -3.12; a tap past either edge leaves z unchanged, which the
        // repeated pairs check.
        foreach ((string costat, float z) in new[] { ("left", 1.2f), ("left", 1.2f), ("right", -0.13f), ("right", -1.58f), ("right", -3.12f), ("right", -3.12f) })
        {
            Ordres("tap " + costat, "wait 0.2");
            Assert.Equal(z, Jugador.position.z, 0.03);
        }
        Assert.False(Objecte("dret").GetComponent<Image>().enabled);
    }

    [Fact]
    public void LaCarreteraTeCincTramsIEnPosaUnDavantEnPassarNeUn()
    {
        Host.Load("joc");
        Assert.Equal(new[] { 0f, 20, 40, 60, 80 }, Trams());
        Ordres("wait 2.2");
        // After about 22 m the piece at 0 is gone and a new one appears at 100, so five pieces
        // remain.
        Assert.Equal(new[] { 20f, 40, 60, 80, 100 }, Trams());
    }

    [Fact]
    public void ElTransitSurtDavantIElsNivellsEscurcenLEsperaFinsAlMaxim()
    {
        Host.Load("joc");
        // No traffic exists before 2.9 s, and all three kinds appear by 3.1 s, more than 85 m
        // ahead of the car.
        Ordres("wait 2.9");
        Assert.DoesNotContain(Host.objects, g => g.tag == "enemic" || g.tag == "money" || g.tag == "ocell");
        Ordres("wait 0.2");
        foreach (string tag in new[] { "enemic", "money", "ocell" })
            Assert.Contains(Host.objects, g => g.tag == tag && g.transform.position.x > Jugador.position.x + 85);

        controlDificultat dificultat = Objecte("controlDificultat").GetComponent<controlDificultat>();
        float x = 150, espera = dificultat.tempsSeguentEnemic;
        Salta(x);
        Assert.True(Objecte("upLevel").activeSelf);
        // Crossing 150 m shortens the wait before the next enemy by 0.1 s.
        Assert.Equal(espera - 0.1f, dificultat.tempsSeguentEnemic, 0.001);
        Ordres("wait 0.8");
        Assert.False(Objecte("upLevel").activeSelf);
        // The x < 2000 bound stops the loop if the maximum level never shows.
        while (!Objecte("maxLevel").activeSelf && x < 2000)
            Salta(x += 50);
        Assert.True(Objecte("maxLevel").activeSelf);
        Assert.True(dificultat.tempsSeguentEnemic < 0.4f);
    }

    /// <summary>
    /// Teleports the car into its lane and waits briefly so the scripts see the new distance.
    /// </summary>
    static void Salta(float x)
    {
        Jugador.position = new Vector3(x, -3.81f, -1.58f);
        Ordres("wait 0.05");
    }

    [Fact]
    public void UnaMonedaSumaUnDiner()
    {
        Host.Load("joc");
        GameObject moneda = Posa(Escenes.moneda, 5, -3.63f, -1.48f);
        Ordres("wait 0.5");
        Assert.Contains("sound: soMoneda", sortida.ToString());
        Assert.NotNull(Objecte("mesU(Clone)"));
        Assert.DoesNotContain(moneda, Host.objects);
        Assert.Equal(1, PlayerPrefs.GetInt("Diners"));
    }

    [Fact]
    public void XocarEsclataElCotxeITornaAlMenu()
    {
        Host.Load("joc");
        // The enemy faces the car 5 m ahead; the coin at 7 m should survive because the car
        // explodes before reaching it.
        GameObject enemic = Posa(Escenes.enemics[0], 5, -3.37f, -1.47f, 180);
        GameObject moneda = Posa(Escenes.moneda, 7, -3.63f, -1.48f);
        Ordres("wait 0.65");
        Assert.Equal(new[] { "boom(Clone)" }, Noms("boom").Concat(Noms("cotxe")));
        Assert.DoesNotContain(enemic, Host.objects);
        Assert.Contains(moneda, Host.objects);
        Assert.Equal(0, PlayerPrefs.GetInt("Diners"));
        Assert.Equal("joc", Host.scene);
        // The scene returns to the menu only after a further delay, not on impact.
        Ordres("wait 0.2");
        Assert.Equal("menu", Host.scene);
    }

    [Fact]
    public void ElsOcellsVanAmbElCotxeFinsQueSonaElPito()
    {
        Host.Load("joc");
        GameObject ocell = Posa(Escenes.ocell, 5, 0.114f, -0.75f);
        Ordres("wait 1");
        Assert.Equal(Jugador.position.x, ocell.transform.position.x, 0.5);
        // Reads the private listener list by reflection to prove the horn button has exactly one
        // listener, so a second registration would show up here.
        object escoltes = typeof(UnityEngine.Events.UnityEvent).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(Objecte("pito").GetComponent<Button>().onClick);
        Assert.Single((List<UnityEngine.Events.UnityAction>)escoltes);
        Ordres("click pito");
        Assert.DoesNotContain(ocell, Host.objects);
        Assert.NotNull(Objecte("explosioOcell(Clone)"));
        Assert.Equal("sound: soOcell", Ultim());
    }

    [Fact]
    public void LaMarcaDelRecordMarxaEnPassarLa()
    {
        PlayerPrefs.SetInt("record", 30);
        Host.Load("joc");
        GameObject marca = Objecte("recordCarretera(Clone)");
        // The marker stands at the saved record distance, 30 m, and is removed some time after the
        // car passes it.
        Assert.Equal(30, marca.transform.position.x);
        Ordres("wait 2.9");
        Assert.Contains(marca, Host.objects);
        Ordres("wait 0.7");
        Assert.DoesNotContain(marca, Host.objects);
    }

    [Fact]
    public void ElNetejadorTreuElQueQuedaQuarantaMetresEnrere()
    {
        Host.Load("joc");
        // At z 1.3 the coin is in a lane away from the car's -1.58, so it is never collected and
        // only the cleaner can remove it.
        GameObject moneda = Posa(Escenes.moneda, 5, -3.63f, 1.3f);
        Ordres("wait 4.3");
        Assert.Contains(moneda, Host.objects);
        Ordres("wait 0.5");
        Assert.DoesNotContain(moneda, Host.objects);
    }

    [Fact]
    public void LaTendaEnsenyaPreusIVenCotxes()
    {
        // With 7 coins: car 0 is free, car 2 costs 10 and can't be bought, and there is no car
        // past car 2; car 1 costs 5, leaving 2 and saving "si" under "Cotxe 1".
        PlayerPrefs.SetInt("Diners", 7);
        Host.Load("tenda");
        Ordres("wait 0.1");
        Assert.Contains("ad: video tenda-video shows", sortida.ToString());
        Assert.Equal("Free", Text("preu"));
        Ordres("click esquerra");
        Assert.Equal("sound: soNoEsPotComprar", Ultim());
        Assert.Equal(new[] { "cotxe0(Clone)" }, Noms("cotxe"));
        Ordres("click dreta", "click dreta");
        Assert.Equal("10", Text("preu"));
        Ordres("click comprar");
        Assert.Equal("sound: soNoEsPotComprar", Ultim());
        Ordres("click dreta");
        Assert.Equal("sound: soNoEsPotComprar", Ultim());
        Assert.Equal(new[] { "cotxe2(Clone)" }, Noms("cotxe"));
        Assert.Equal(7, PlayerPrefs.GetInt("Diners"));
        Assert.Equal("", PlayerPrefs.GetString("Cotxe 2"));

        Ordres("click esquerra");
        Assert.Equal("5", Text("preu"));
        Ordres("click comprar");
        Assert.Equal("sound: soEsPotComprar", Ultim());
        Assert.Equal("Free", Text("preu"));
        Assert.Equal(2, PlayerPrefs.GetInt("Diners"));
        Assert.Equal("si", PlayerPrefs.GetString("Cotxe 1"));
        Host.Load("joc");
        // The game scene then spawns the car bought last.
        Assert.Equal(new[] { "cotxe1(Clone)" }, Noms("cotxe"));
    }

    [Fact]
    public void LesTeclesQWEEsclatenIMouenElMur()
    {
        Host.Load("explosio");
        Ordres("key Q");
        // Each key toggles a fixed pair; the order is explosion1, explosion2, wall1, wall2.
        Assert.Equal(new[] { true, false, true, false }, Mostrats());
        Ordres("key W");
        Assert.Equal(new[] { true, false, false, true }, Mostrats());
        Ordres("key E");
        Assert.Equal(new[] { true, true, false, true }, Mostrats());
    }

    static IEnumerable<bool> Mostrats() => new[] { "explosion1", "explosion2", "wall1", "wall2" }.Select(n => Objecte(n).activeSelf);
}
