/*
 * Spawns a fresh set of empty cups when the player clicks a button object in the world. Each left
 * click casts an unmasked 5-unit ray from the camera, and a hit on the object named ButonBardak
 * clones the template cup once at every spawn point.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class BardakSpawnla : MonoBehaviour
{
    [Header("Referanslar")]
    public Transform[] BardakSpawns;
    public KarekterHareket KarekterHareket;

    [Header("Raycast")]
    RaycastHit hit;

    GameObject BardakPrefab;

    private void Start()
    {
        // The template is an existing scene object, so its clones are named BosBardak(Clone),
        // which is the exact name the coffee machine check in ItemBirak accepts.
        BardakPrefab = GameObject.Find("BosBardak");
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            BardakSpawnlat();
        }
    }

    void BardakSpawnlat()
    {
        if (Physics.Raycast(KarekterHareket.CamBody.position, KarekterHareket.CamBody.forward, out hit, 5))
        {
            if (hit.collider.gameObject.name == "ButonBardak")
            {
                for (int i = 0; i < BardakSpawns.Length; i++)
                {
                    Instantiate(BardakPrefab, BardakSpawns[i].position, BardakSpawns[i].rotation);
                }
            }
        }
    }
}
