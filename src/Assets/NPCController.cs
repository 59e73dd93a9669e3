/*
 * Runs the customer cycle. While no customer is present, Update counts up to a random 15–40 second
 * wait, then raises the arrival event, spawns a random customer prefab with its speech canvas, and
 * rolls a new order. Each frame it compares the deliveries counted by MusteriItem with the order.
 * Once both counts match, the customer thanks the player, and two seconds later the customer is
 * removed, the counters reset and the leave event is raised. Instance is set in Awake for
 * NpcSesSistemi's subscriptions.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class NPCController : MonoBehaviour
{
    [field: Header("Events")]
    public static NPCController Instance { get; private set; }
    public event EventHandler OnKeyPressedGeldi;
    public event EventHandler OnKeyPressedGitti;

    [Header("Referanslar")]
    public List<GameObject> NPCSec = new List<GameObject>();
    public List<string> NpcMesajlar = new List<string>();
    private KarekterHareket KarekterHareketScripts;

    public Canvas NpcCanvas;
    public GameObject Npc;
    SiparisSystem siparisSystem;

    public Transform npcSpawnTransform;
    public Transform npcSpawnTransformGeri;

    public TextMeshProUGUI textMesh1;

    [Header("Diğer")]
    public float wait;

    int NpcSecme;
    public float NPCSpawnTime;
    public bool TeslimEdildi;
    public bool NpcSpawnlandı;

    public float NpcKahvesi;
    public int KahveSayisi;

    public float NpcHamburgeri;
    public int HamburgerSayisi;

    void Awake()
    {
        Instance = this;
        siparisSystem = GameObject.Find("Manager").GetComponent<SiparisSystem>();
    }
    void Start()
    {
        // An order is already rolled at start while the canvas is hidden, so the order display is
        // filled before the first customer arrives. The spawn step in Update rolls a new one.
        NpcMesaj();

        NPCSaniye();

        // This is taken from the same GameObject, so the controller must sit on the object that
        // carries KarekterHareket. Its CamBody is used to orient the canvas.
        KarekterHareketScripts = GetComponent<KarekterHareket>();

        NpcCanvas.gameObject.SetActive(false);
    }


    void Update()
    {
        if (!NpcSpawnlandı)
        {
            NPCSpawnTime += Time.deltaTime;
            if (NPCSpawnTime > wait)
            {
                NPCSaniye();
                NpcSpawnla();
                NpcMesaj();
                NPCSpawnTime = 0;
            }
        }

        // The int counts are compared with the float order sizes. Before a spawn the counts are 0
        // and the rolled coffee count is at least 1, so this cannot fire early. TeslimEdildi keeps
        // the 2-second Invoke from being scheduled again on later frames.
        if (KahveSayisi == NpcKahvesi && HamburgerSayisi == NpcHamburgeri && !TeslimEdildi)
        {
            TeslimEdildi = true;
            textMesh1.text = "Teşekkür Ederim !!";
            Invoke(nameof(NpcIsınla), 2f);
        }

        // Copying the camera's forward makes the speech canvas face the same way as the view, so
        // its text reads correctly.
        NpcCanvas.transform.forward = KarekterHareketScripts.CamBody.forward;
    }

    void NPCSaniye()
    {
        wait = UnityEngine.Random.Range(15f, 40f);
    }
    void NpcSpawnla()
    {
        OnKeyPressedGeldi?.Invoke(this, EventArgs.Empty);
        NpcCanvas.gameObject.SetActive(true);
        // Only indices 0 to 4 are ever picked, so NPCSec needs at least five prefabs.
        NpcSecme = UnityEngine.Random.Range(0, 5);
        Npc = Instantiate(NPCSec[NpcSecme], npcSpawnTransform.position, npcSpawnTransform.rotation);
        NpcSpawnlandı = true;
    }

    void NpcMesaj()
    {
        NpcMesajlar.Clear();

        NpcKahvesi = 0;
        NpcHamburgeri = 0;

        int[] array = { 1, 1, 1, 1, 1, 1, 1, 2, 2 };  //1 e daha çok ihtimal veriyoruz
        // The coffee count is 1 with chance 7/9 and 2 with chance 2/9.
        NpcKahvesi = array[UnityEngine.Random.Range(0, array.Length)]; //2 yi daha nadir olması için 

        // Roughly half of orders add a hamburger, 1 or 2 with equal odds, so each comes up about a
        // quarter of the time. Otherwise the count stays 0 and the coffee-only messages are used.
        if (UnityEngine.Random.value > 0.5f)
        {
            int[] array2 = { 1, 1, 2, 2 };
            NpcHamburgeri = array2[UnityEngine.Random.Range(0, array2.Length)];
        }

        //Hamburger varsa oluşacak Mesajlar
        if (NpcHamburgeri > 0)
        {
            NpcMesajlar.Add("Merhaba bana " + NpcKahvesi + " kahve ve " + NpcHamburgeri + " hamburger Verebilirmisiniz.");
            NpcMesajlar.Add(NpcKahvesi + " Kahve ve " + NpcHamburgeri + " hamburger");
            NpcMesajlar.Add("Bana " + NpcKahvesi + " kahve, " + NpcHamburgeri + " hamburger ver.");
            NpcMesajlar.Add("Siparişim: " + NpcKahvesi + " kahve, " + NpcHamburgeri + " hamburger.");
            NpcMesajlar.Add("Bir " + NpcHamburgeri + " hamburger ve " + NpcKahvesi + " kahve lütfen.");
        }

        //Sadece kahve olurken oluşcak Mesajlar
        else
        {
            NpcMesajlar.Add("Merhaba " + NpcKahvesi + " Adet Kahve Hızlı Olsun Lütfen.");
            NpcMesajlar.Add("Lütfen " + NpcKahvesi + " Kahve.");
            NpcMesajlar.Add("Selam! " + NpcKahvesi + " Adet Kahve Alabilirmiyim.");
            NpcMesajlar.Add("Merhaba " + NpcKahvesi + " Kahve Alabilirmiyim (:");
            NpcMesajlar.Add("Acil " + NpcKahvesi + " Kahve.");
        }

        // One of the five phrasings is picked at random for the speech canvas.
        textMesh1.text = NpcMesajlar[UnityEngine.Random.Range(0, NpcMesajlar.Count)];

        siparisSystem.SiparisListesi();
    }

    void NpcIsınla()
    {
        // Counters and flags are reset so Update starts counting toward the next spawn. The order
        // sizes are kept until the next roll, and the order labels are blanked with a single
        // space.
        OnKeyPressedGitti?.Invoke(this, EventArgs.Empty);
        NpcCanvas.gameObject.SetActive(false);
        Destroy(Npc);
        KahveSayisi = 0;
        HamburgerSayisi = 0;
        NpcSpawnlandı = false;
        TeslimEdildi = false;
        siparisSystem.textMeshKahve.text = " ";
        siparisSystem.textMeshHamburger.text = " ";
    }
}
