// The start: builds the café scene that the scripts expect, runs the engine's frame loop (the stand-in in stubs/),
// and feeds it keyboard and mouse as commands typed on standard input, one a line.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static class Kafe
{
    /// <summary>
    /// Keys held down for the number of seconds written after them, as in "w 1"; GetKey and the
    /// Vertical and Horizontal axes see them on every frame of that wait.
    /// </summary>
    static readonly Dictionary<string, KeyCode> tutulanTuslar = new Dictionary<string, KeyCode> { ["w"] = KeyCode.W, ["a"] = KeyCode.A, ["s"] = KeyCode.S, ["d"] = KeyCode.D };
    /// <summary>
    /// Keys pressed for a single frame by a one-word command, where "click" stands for the left
    /// mouse button.
    /// </summary>
    static readonly Dictionary<string, KeyCode> basilanTuslar = new Dictionary<string, KeyCode> { ["click"] = KeyCode.Mouse0, ["e"] = KeyCode.E, ["q"] = KeyCode.Q };

    public static void Main()
    {
        // Kur has to run before any command, because Komut and Durum look up the player and the
        // camera by name in the scene it builds.
        Kur();
        string satir;
        // Reads lines until standard input ends and ReadLine returns null.
        while ((satir = Console.ReadLine()) != null)
        {
            Komut(satir);
        }
    }

    // The player starts at (0, 0, 0) facing +z; the counter stands at z = 3, the customers come in at z = -3.
    public static void Kur()
    {
        Engine.Reset();
        // -1 has every bit set, so the raycast filter (value & 1 << layer) != 0 lets colliders on
        // any layer through.
        LayerMask hepsi = -1;

        GameObject manager = new GameObject("Manager");
        ParaSistemi paraSistemi = manager.AddComponent<ParaSistemi>();
        paraSistemi.TextMeshPro = Yazi("ParaYazi");
        SiparisSystem siparisSystem = manager.AddComponent<SiparisSystem>();
        siparisSystem.textMeshKahve = Yazi("KahveSiparisi");
        siparisSystem.textMeshHamburger = Yazi("HamburgerSiparisi");

        GameObject oyuncu = Kutu("Capsule", 0, 0, 0, 0.8f);
        // The player's box reaches 1.2 m above its centre, so it holds the camera at height 1.
        // Raycasts skip a collider that holds their start, so the player's own box never blocks
        // its view.
        oyuncu.GetComponent<Collider>().size = new Vector3(0.8f, 2.4f, 0.8f);
        oyuncu.AddComponent<Rigidbody>();
        oyuncu.AddComponent<AudioSource>();
        // Yer sets world positions, so the camera sits 1 m above the player and the hand 0.5 m
        // ahead of the camera. As children, both move with the player.
        Transform kamera = Yer("Camera", 0, 1, 0, oyuncu.transform);
        Transform el = Yer("ItemYeri", 0, 1, 0.5f, kamera);

        GameObject buzdolabi = Kutu("Buzdolabi", -4, 1, 3, 1, "Door");
        for (int i = 0; i < 3; i++)
        {
            // Three frozen hamburgers stand in a row at z = 3, 3.4 and 3.8, so a ray along +z from
            // x = -3 meets them one after another.
            Kutu("DonmusHamburger", -3, 1, 3 + 0.4f * i, 0.3f, "Item").AddComponent<Rigidbody>();
        }
        GameObject mikroDalga = Kutu("MikroDalga", -1, 1, 3, 1, "MicroDalga");
        MicroDalgaCalıstır microDalgaCalıstır = mikroDalga.AddComponent<MicroDalgaCalıstır>();
        microDalgaCalıstır.audioSource = mikroDalga.AddComponent<AudioSource>();
        microDalgaCalıstır.audioClip = new AudioClip { name = "MikroDalgaSesi" };
        GameObject kahveMakinesi = Kutu("KahveMakinesi", 1, 1, 3, 1, "KahveMakinesi");
        KahveCalıstır kahveCalıstır = kahveMakinesi.AddComponent<KahveCalıstır>();
        kahveCalıstır.audioSource = kahveMakinesi.AddComponent<AudioSource>();
        kahveCalıstır.audioClip = new AudioClip { name = "KahveSesi" };
        Kutu("ButonBardak", 3, 1, 3, 0.5f);
        Kutu("BosBardak", 6, 1, 3, 0.3f, "Item").AddComponent<Rigidbody>();

        GameObject npcCanvas = Yer("NpcCanvas", 0, 2.2f, -3).gameObject;
        GameObject npcSesSistemiObje = Yer("NpcSesSistemi", 0, 2, -3).gameObject;
        npcSesSistemiObje.AddComponent<AudioSource>();
        NpcSesSistemi npcSesSistemi = npcSesSistemiObje.AddComponent<NpcSesSistemi>();
        npcSesSistemi.audioClipSesGeldi = new AudioClip { name = "MusteriGeldiSesi" };
        npcSesSistemi.audioClipSesGitti = new AudioClip { name = "MusteriGittiSesi" };

        KarekterHareket karekterHareket = oyuncu.AddComponent<KarekterHareket>();
        karekterHareket.walkSound = new AudioClip { name = "YurumeSesi" };
        karekterHareket.CamBody = kamera;
        karekterHareket.animatorBuzdolabi = buzdolabi.AddComponent<Animator>();
        karekterHareket.animatorMicroDalga = mikroDalga.AddComponent<Animator>();
        karekterHareket.LayerMask = hepsi;

        ItemAl itemAl = oyuncu.AddComponent<ItemAl>();
        itemAl.iteminolduguyer = el;
        itemAl.CamBody = kamera;
        itemAl.mask = hepsi;

        ItemBirak itemBirak = oyuncu.AddComponent<ItemBirak>();
        itemBirak.KahveMakinesi = kahveMakinesi;
        itemBirak.MicroDalga = mikroDalga;
        // A prefab stays out of the scene, so only the copies made from it by Instantiate can be
        // found and run.
        itemBirak.YeniKahvePrefab = Kutu("Kahve", 0, 0, 0, 0.3f, "Item", true).AddComponent<Rigidbody>().gameObject;
        itemBirak.YeniHamburgerPrefab = Kutu("Hamburger", 0, 0, 0, 0.3f, "Item", true).AddComponent<Rigidbody>().gameObject;
        itemBirak.KahveYeri = Yer("KahveYeri", 1, 1, 2.3f);
        itemBirak.BurgerYeri = Yer("BurgerYeri", -1, 1, 2.3f);
        itemBirak.CamBody = kamera;
        itemBirak.itemAlScript = itemAl;
        itemBirak.mask = hepsi;
        kahveCalıstır.ItemBırakScripts = itemBirak;
        microDalgaCalıstır.ItemBırakScripts = itemBirak;

        NPCController npcController = oyuncu.AddComponent<NPCController>();
        for (int i = 1; i <= 5; i++)
        {
            // Customers are prefabs too. Their trigger boxes let the physics step send
            // OnTriggerEnter to MusteriItem when a thrown item overlaps a spawned copy.
            GameObject musteri = Kutu("Musteri" + i, 0, 0, 0, 1, "Untagged", true);
            musteri.GetComponent<Collider>().isTrigger = true;
            musteri.AddComponent<MusteriItem>();
            npcController.NPCSec.Add(musteri);
        }
        npcController.NpcCanvas = npcCanvas.AddComponent<Canvas>();
        npcController.npcSpawnTransform = Yer("MusteriYeri", 0, 1, -3);
        npcController.npcSpawnTransformGeri = Yer("MusteriCikis", 0, 1, -6);
        npcController.textMesh1 = Yazi("NpcYazi", npcCanvas.transform);
        siparisSystem.npcControllerScripts = npcController;
        npcSesSistemi.NpcController = npcController;

        BardakSpawnla bardakSpawnla = oyuncu.AddComponent<BardakSpawnla>();
        bardakSpawnla.BardakSpawns = new[] { Yer("BardakYeri1", 4, 1, 3), Yer("BardakYeri2", 5, 1, 3) };
        bardakSpawnla.KarekterHareket = karekterHareket;
    }

    // One command a line; each is answered by a line of the player's state.
    public static void Komut(string satir)
    {
        // RemoveEmptyEntries lets extra spaces between words pass.
        string[] parca = satir.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        // x holds the number after the first word when that word parses, and every branch that
        // needs a number checks sayili first.
        bool sayili = parca.Length > 1 && float.TryParse(parca[1], out x);
        if (parca.Length == 2 && sayili && tutulanTuslar.ContainsKey(parca[0]))
        {
            // The key stays held through every frame of the wait and is released afterwards, so
            // GetKeyDown never sees it.
            Input.held.Add(tutulanTuslar[parca[0]]);
            Bekle(x);
            Input.held.Remove(tutulanTuslar[parca[0]]);
        }
        else if (parca.Length == 2 && sayili && parca[0] == "wait")
        {
            Bekle(x);
        }
        else if (parca.Length == 3 && sayili && parca[0] == "mouse" && float.TryParse(parca[2], out y))
        {
            // The move counts for exactly one frame, because Frame resets the mouse when it ends.
            Input.mouse = new Vector2(x, y);
            Engine.Frame();
        }
        else if (parca.Length == 1 && basilanTuslar.ContainsKey(parca[0]))
        {
            // The key is pressed and held for one frame: Frame clears pressed, and held is cleared
            // here right after.
            Input.held.Add(basilanTuslar[parca[0]]);
            Input.pressed.Add(basilanTuslar[parca[0]]);
            Engine.Frame();
            Input.held.Remove(basilanTuslar[parca[0]]);
        }
        else
        {
            Console.WriteLine("anlaşılmadı: " + satir);
            // An unknown line runs no frame and prints no state.
            return;
        }
        Durum();
    }

    static void Bekle(float saniye)
    {
        // The number of frames run is seconds / 0.02, rounded. So "w 1" runs 50 frames and "wait
        // 14.9" runs 745.
        for (int i = 0; i < Math.Round(saniye / Time.deltaTime); i++)
        {
            Engine.Frame();
        }
    }

    static void Durum()
    {
        Transform kamera = GameObject.Find("Camera").transform;
        GameObject oyuncu = GameObject.Find("Capsule");
        ItemAl itemAl = oyuncu.GetComponent<ItemAl>();
        // Casts 10 m from the camera along its view. The result shows the nearest box's name and
        // the distance to its face, or "-" if nothing is hit.
        string hedef = Physics.Raycast(kamera.position, kamera.forward, out RaycastHit hit, 10) ? hit.collider.gameObject.name + " " + hit.distance.ToString("0.00") + " m" : "-";
        Console.WriteLine("konum " + oyuncu.transform.position + " bakış " + kamera.forward + " hedef " + hedef + " elde " + (itemAl.isHoldingItem ? itemAl.tutulanItem.name : "-"));
    }

    static Transform Yer(string ad, float x, float y, float z, Transform ust = null)
    {
        Transform yer = new GameObject(ad).transform;
        // The parent is set first, so the world position set next is turned into the right local
        // offset.
        yer.SetParent(ust);
        yer.position = new Vector3(x, y, z);
        return yer;
    }

    static GameObject Kutu(string ad, float x, float y, float z, float boyut, string tag = "Untagged", bool prefab = false)
    {
        // prefab keeps the object out of GameObject.all, which is where Find and the frame loop
        // look.
        GameObject kutu = new GameObject(ad, prefab) { tag = tag };
        kutu.transform.position = new Vector3(x, y, z);
        // A cube with edge boyut; for the player, the size is set again afterwards.
        kutu.AddComponent<Collider>().size = new Vector3(boyut, boyut, boyut);
        return kutu;
    }

    static TextMeshProUGUI Yazi(string ad, Transform ust = null) => Yer(ad, 0, 0, 0, ust).gameObject.AddComponent<TextMeshProUGUI>();
}
