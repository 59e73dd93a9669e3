/*
 * Places a held item into a coffee machine or microwave slot and, after a fixed delay, swaps it
 * for a finished result. While the left button is held, each physics step casts a 3-unit masked
 * ray. If ItemAl reports a held item and the ray hits the matching device with the matching item
 * name, the item moves into that device's slot, the device's event is raised for the sound
 * scripts, and a coroutine later replaces it. Instance is set in Awake so the sound scripts can
 * subscribe from Start.
 */
using UnityEngine;
using System;
using UnityEngine.UIElements;
using System.Collections;

public class ItemBirak : MonoBehaviour
{
    [field: Header("Events")]
    public static ItemBirak Instance { get; private set; }
    public event EventHandler OnKeyPressedKahve;
    public event EventHandler OnKeyPressedHamburger;

    [Header("Referanslar")]
    public GameObject KahveMakinesi;
    public GameObject MicroDalga;
    public GameObject YeniKahvePrefab;
    public GameObject YeniHamburgerPrefab;
    public Transform KahveYeri;
    public Transform BurgerYeri;
    public Transform CamBody;

    public ItemAl itemAlScript;

    [Header("Raycast")]
    public LayerMask mask;
    RaycastHit hit;

    void Awake()
    {
        Instance = this;
    }
    void FixedUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            RayCastManager();
        }
    }

    private void RayCastManager()
    {
        if (itemAlScript.isHoldingItem && Physics.Raycast(CamBody.transform.position, CamBody.transform.forward, out hit, 3, mask))
        {
            // The coffee machine accepts only objects named BosBardak(Clone), the name
            // BardakSpawnla's clones get. The microwave check below requires the exact name
            // DonmusHamburger.
            if (hit.collider.CompareTag("KahveMakinesi") && itemAlScript.tutulanItem.name == "BosBardak(Clone)")
            {
                ItemiBirak(KahveYeri, OnKeyPressedKahve, YeniKahvePrefab, KahveMakinesi);
            }
            if (hit.collider.CompareTag("MicroDalga") && itemAlScript.tutulanItem.name == "DonmusHamburger")
            {
                ItemiBirak(BurgerYeri, OnKeyPressedHamburger, YeniHamburgerPrefab, MicroDalga);
            }
        }
    }

    private void ItemiBirak(Transform hedefYeri, EventHandler eventSystem, GameObject yeniPrefab, GameObject HedefCihaz)
    {
        // A slot that already has a child is occupied, so nothing is placed. The placed item
        // becomes the slot's child, which also blocks further placements until the coroutine
        // destroys it.
        if (hedefYeri.childCount == 0)
        {
            GameObject tutulanItem = itemAlScript.tutulanItem;

            tutulanItem.transform.SetParent(hedefYeri);
            tutulanItem.transform.position = hedefYeri.position;
            tutulanItem.transform.rotation = hedefYeri.rotation;

            if (tutulanItem.gameObject.name == "Bardak")
            {
                tutulanItem.transform.position += new Vector3(0f, 0.1f, 0f);
            }

            if (eventSystem != null)
            {
                eventSystem?.Invoke(this, EventArgs.Empty);
            }

            // Only the flag is cleared. ItemAl's tutulanItem still points at the placed object,
            // but with the flag false, ItemAl's throw and pick-up paths treat the hand as empty.
            itemAlScript.isHoldingItem = false;

            StartCoroutine(FonksiyonCagır(tutulanItem, yeniPrefab, hedefYeri));
        }
    }
    IEnumerator FonksiyonCagır(GameObject tutulanItem, GameObject yeniPrefab, Transform hedefYeri)
    {
        // The swap waits a fixed 12.8 seconds. The new object is spawned unparented at the slot,
        // so once the old one is destroyed the slot counts as empty again.
        yield return new WaitForSeconds(12.8f);
        YeniObjeSpawnla(tutulanItem, yeniPrefab, hedefYeri);
    }

    void YeniObjeSpawnla(GameObject EskiItem, GameObject YeniPrefab, Transform hedefYeri)
    {
        Destroy(EskiItem);
        Instantiate(YeniPrefab, hedefYeri.position, hedefYeri.rotation);
    }
}
