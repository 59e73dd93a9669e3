/*
 * Trigger that accepts finished food and pays for it. When an object named Kahve(Clone) or
 * Hamburger(Clone) enters and the current order still lacks that item, the script counts it on
 * NPCController, adds 1 or 2.5 to ParaSistemi's money, destroys the object and refreshes the order
 * display. Items beyond the order are ignored and left in place.
 */
using UnityEngine;

public class MusteriItem : MonoBehaviour
{
    NPCController nPCController;
    ParaSistemi ParaSistemiScripts;
    SiparisSystem SiparisSystem;

    /// <summary>
    /// Collaborators are found by scene object name, so objects named Manager and Capsule must
    /// exist and carry these components.
    /// </summary>
    private void Awake()
    {
        ParaSistemiScripts = GameObject.Find("Manager").GetComponent<ParaSistemi>();
        nPCController = GameObject.Find("Capsule").GetComponent<NPCController>();
        SiparisSystem = GameObject.Find("Manager").GetComponent<SiparisSystem>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Kahve(Clone)")
        {
            if (nPCController.KahveSayisi < nPCController.NpcKahvesi)
            {
                nPCController.KahveSayisi++;
                ParaSistemiScripts.para++;
                Destroy(other.gameObject);
                SiparisSystem.SiparisListesi();
            }
        }
        if (other.gameObject.name == "Hamburger(Clone)")
        {
            if (nPCController.HamburgerSayisi < nPCController.NpcHamburgeri)
            {
                nPCController.HamburgerSayisi++;
                ParaSistemiScripts.para += 2.5f;
                Destroy(other.gameObject);
                SiparisSystem.SiparisListesi();
            }
        }
    }
}
