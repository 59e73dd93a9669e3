/*
 * Plays the café end to end. The constructor swaps standard output for a string writer and builds
 * a fresh scene with Kafe.Kur, whose Engine.Reset clears the static engine state left by earlier
 * tests. Each test drives the scene only through Kafe.Komut. It then checks components found by
 * name and the lines the engine logs, such as Instantiate, Destroy, PlayOneShot and set texts. Git
 * teleports the player and plays commands, and Musteri, Teslim and Pisir build on it for a
 * customer's arrival, delivering an item and cooking.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays a fresh café built by the start, through its commands and the stand-in's frame loop.
public class KafeTestleri
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test has its own writer and Satirlar sees
    /// only that test's output.
    /// </summary>
    readonly StringWriter cikti = new StringWriter();

    public KafeTestleri()
    {
        System.Console.SetOut(cikti);
        Kafe.Kur();
    }

    [Fact]
    public void FareDonduruyorWYuruyorSesCalipDuruyor()
    {
        // These two commands must turn the player to face +x. One second of w then ends at x = 4.9
        // with z unchanged, and the walking sound plays while the key is held.
        Oyna("mouse 25 0", "w 1");
        Transform oyuncu = GameObject.Find("Capsule").transform;
        Assert.Equal(4.9f, oyuncu.position.x, 3);
        Assert.Equal(0, oyuncu.position.z, 3);
        Assert.True(Oyuncu<AudioSource>().isPlaying);
        // After a mouse move of -30, the pitch Yrot must read 80 and the camera must point nearly
        // straight down. The walking sound has stopped once w is released.
        Oyna("mouse 0 -30", "wait 0.1");
        Assert.Equal(80, Oyuncu<KarekterHareket>().Yrot);
        Assert.True(GameObject.Find("Camera").transform.forward.y < -0.9f);
        Assert.False(Oyuncu<AudioSource>().isPlaying);
    }

    [Fact]
    public void EBuzdolabiniVeMikroDalgayiUzaktanDegilYakindanAcar()
    {
        // From z = -1 the camera is 3.5 m from the fridge's front face at z = 2.5, and from z = 0
        // it is 2.5 m. So the reach for e lies between the two distances, and the microwave also
        // opens from 2.5 m.
        Git(-4, -1, "e");
        Git(-4, 0, "e");
        Git(-1, 0, "e");
        Assert.Equal(new[] { "Buzdolabi: SetTrigger Door", "MikroDalga: SetTrigger Micro" }, Satirlar().Where(s => s.Contains("SetTrigger")));
    }

    [Fact]
    public void ButonHerYereBirBardakKoyar()
    {
        // The cup button at (3, 1, 3) is straight ahead, and one click makes a cup at each of the
        // two BardakYeri spots.
        Git(3, 0, "click");
        Assert.Equal(new[] { "Instantiate BosBardak(Clone) (4.00, 1.00, 3.00)", "Instantiate BosBardak(Clone) (5.00, 1.00, 3.00)" }, Satirlar().Where(s => s.StartsWith("Instantiate")));
    }

    // The second click looks at the next hamburger behind the first: nothing is picked up while one is held.
    [Fact]
    public void ItemAlinirTutulurkenBaskasiAlinmazQIleIleriBirakilir()
    {
        GameObject hamburger = GameObject.Find("DonmusHamburger");
        Git(-3, 0, "click", "click");
        Assert.Same(hamburger, Oyuncu<ItemAl>().tutulanItem);
        Assert.Same(GameObject.Find("ItemYeri").transform, hamburger.transform.parent);
        Assert.False(hamburger.GetComponent<Collider>().enabled);
        Oyna("q", "wait 1");
        Assert.False(Oyuncu<ItemAl>().isHoldingItem);
        Assert.Null(hamburger.transform.parent);
        Assert.True(hamburger.GetComponent<Collider>().enabled);
        Assert.Equal(0.6f, hamburger.transform.position.z, 3);
    }

    [Fact]
    public void KahveMakinesiBardaktanKahveYapar()
    {
        // Makes the cups, picks up the one at x = 4, then takes it to the coffee machine at x = 1.
        Git(3, 0, "click");
        Git(4, 0, "click");
        Pisir(1, "KahveYeri", "KahveMakinesi: PlayOneShot KahveSesi", "Kahve(Clone)");
    }

    [Fact]
    public void MikroDalgaDonmusHamburgeriIsitir()
    {
        // Picks up the nearest frozen hamburger, then takes it to the microwave at x = -1.
        Git(-3, 0, "click");
        Pisir(-1, "BurgerYeri", "MikroDalga: PlayOneShot MikroDalgaSesi", "Hamburger(Clone)");
    }

    // Empty hands at the coffee machine, a hamburger at it, a cup at the microwave, a second cup at the busy machine.
    [Fact]
    public void MakineBosElYanlisItemVeDoluYeriAlmaz()
    {
        Git(1, 0, "click");
        Git(-3, 0, "click");
        Git(1, 0, "click");
        Git(-3, 0, "q");
        Git(3, 0, "click");
        Git(4, 0, "click");
        Git(-1, 0, "click");
        Git(1, 0, "click");
        Git(5, 0, "click");
        Git(1, 0, "click");
        // Only one machine start and one item under KahveYeri: the empty hand, the hamburger, the
        // cup at the microwave and the second cup at the busy machine were all refused, so the
        // second cup is still held.
        Assert.Equal(new[] { "KahveMakinesi: PlayOneShot KahveSesi" }, Satirlar().Where(s => s.Contains("PlayOneShot")));
        Assert.Equal(1, GameObject.Find("KahveYeri").transform.childCount);
        Assert.Equal("BosBardak(Clone)", Oyuncu<ItemAl>().tutulanItem.name);
    }

    [Fact]
    public void MusteriKirkSaniyedeSiparisleGelir()
    {
        NPCController npc = Oyuncu<NPCController>();
        // 14.9 s and then 25.2 s add up to 40.1 s, or 2005 frames. No customer may have come after
        // the first wait, and one must have come after both.
        Oyna("wait 14.9");
        Assert.Null(npc.Npc);
        Oyna("wait 25.2");
        // The spawned customer is a clone of one of the five customer prefabs.
        Assert.Contains(npc.NPCSec, musteri => musteri.name + "(Clone)" == npc.Npc.name);
        Assert.Equal(GameObject.Find("MusteriYeri").transform.position, npc.Npc.transform.position);
        Assert.Contains("NpcSesSistemi: PlayOneShot MusteriGeldiSesi", Satirlar());
        Assert.True(npc.NpcCanvas.gameObject.activeInHierarchy);
        Assert.Contains(npc.NpcKahvesi + " ", npc.textMesh1.text);
        Assert.Equal(npc.NpcKahvesi + " Kahve", Manager<SiparisSystem>().textMeshKahve.text);
    }

    [Fact]
    public void MusteriyeVerilenKahveVeHamburgerParaKazandirir()
    {
        // The money reads 1 after the coffee and 3.5 after the hamburger, so a hamburger adds 2.5.
        NPCController npc = Musteri(2, 1);
        Teslim(Oyuncu<ItemBirak>().YeniKahvePrefab);
        Assert.Equal(1, npc.KahveSayisi);
        Assert.Contains("Destroy Kahve(Clone)", Satirlar());
        Assert.Equal("1", Manager<ParaSistemi>().TextMeshPro.text);
        Teslim(Oyuncu<ItemBirak>().YeniHamburgerPrefab);
        Assert.Equal(1, npc.HamburgerSayisi);
        Assert.Equal("3.5", Manager<ParaSistemi>().TextMeshPro.text);
    }

    [Fact]
    public void SiparisBitinceMusteriTesekkurEdipGider()
    {
        NPCController npc = Musteri(1, 0);
        GameObject musteri = npc.Npc;
        Teslim(Oyuncu<ItemBirak>().YeniKahvePrefab);
        Assert.Equal("Teşekkür Ederim !!", npc.textMesh1.text);
        // Two seconds after the thanks, the customer is destroyed and the order texts reset to a
        // single space. Another 40.1 s then bring a new customer.
        Oyna("wait 2");
        Assert.Contains("Destroy " + musteri.name, Satirlar());
        Assert.Contains("NpcSesSistemi: PlayOneShot MusteriGittiSesi", Satirlar());
        Assert.False(npc.NpcCanvas.gameObject.activeInHierarchy);
        Assert.Equal(" ", Manager<SiparisSystem>().textMeshKahve.text);
        Assert.Equal(" ", Manager<SiparisSystem>().textMeshHamburger.text);
        Oyna("wait 40.1");
        Assert.NotSame(musteri, npc.Npc);
    }

    [Fact]
    public void SiparistenFazlasiSayilmazVeAlinmaz()
    {
        NPCController npc = Musteri(1, 0);
        // The hamburger is not in the order, so it is not taken and not destroyed. The second
        // coffee is neither counted nor destroyed, and the money grows only once.
        Teslim(Oyuncu<ItemBirak>().YeniHamburgerPrefab);
        Teslim(Oyuncu<ItemBirak>().YeniKahvePrefab);
        Teslim(Oyuncu<ItemBirak>().YeniKahvePrefab);
        Assert.Equal(0, npc.HamburgerSayisi);
        Assert.Equal(1, npc.KahveSayisi);
        Assert.Equal(1, Manager<ParaSistemi>().para);
        Assert.DoesNotContain("Destroy Hamburger(Clone)", Satirlar());
        Assert.Single(Satirlar(), "Destroy Kahve(Clone)");
    }

    // The held item is put in the machine from in front of it; 12.8 s later the new item stands in its place.
    void Pisir(float x, string yerAdi, string ses, string yeniItem)
    {
        GameObject item = Oyuncu<ItemAl>().tutulanItem;
        Transform yer = GameObject.Find(yerAdi).transform;
        Git(x, 0, "click");
        Assert.Same(yer, item.transform.parent);
        Assert.Contains(ses, Satirlar());
        // Nothing has been made 12.7 s after the click, and the new item stands at the spot by
        // 12.8 s, so the machine's delay lies between the two.
        Oyna("wait 12.7");
        Assert.Null(GameObject.Find(yeniItem));
        Oyna("wait 0.1");
        Assert.Equal(yer.position, GameObject.Find(yeniItem).transform.position);
        Assert.Contains("Destroy " + item.name, Satirlar());
    }

    // Waits for the customer, turns to face it, and sets the order.
    NPCController Musteri(int kahve, int hamburger)
    {
        // The customer arrives by 40.1 s. A mouse move of 50, twice the move the first test turns
        // to +x with, is meant to face the player to -z, toward MusteriYeri at z = -3.
        Oyna("wait 40.1", "mouse 50 0");
        NPCController npc = Oyuncu<NPCController>();
        npc.NpcKahvesi = kahve;
        npc.NpcHamburgeri = hamburger;
        return npc;
    }

    // Picks up a fresh copy of the prefab and lets it go into the customer.
    void Teslim(GameObject prefab)
    {
        // The copy lands 1.35 m in front of the camera at (0, 1, 0), which faces -z, so the next
        // click picks it up.
        Object.Instantiate(prefab, new Vector3(0, 1, -1.5f), Quaternion.identity);
        Git(0, 0, "click");
        // From z = -2.5 the hand is 0.5 m ahead, at z = -3, inside the customer's trigger box.
        // After q, the 0.1 s wait gives the physics step frames to report the overlap.
        Git(0, -2.5f, "q", "wait 0.1");
    }

    void Oyna(params string[] komutlar)
    {
        foreach (string komut in komutlar)
        {
            Kafe.Komut(komut);
        }
    }

    // Steps the player to (x, 0, z), as walking there would, and plays the commands.
    void Git(float x, float z, params string[] komutlar)
    {
        // Setting the capsule's position also moves the camera and the hand, which are its
        // children; no frames run.
        GameObject.Find("Capsule").transform.position = new Vector3(x, 0, z);
        Oyna(komutlar);
    }

    static T Oyuncu<T>() => GameObject.Find("Capsule").GetComponent<T>();

    static T Manager<T>() => GameObject.Find("Manager").GetComponent<T>();

    string[] Satirlar() => cikti.ToString().Split('\n');
}
