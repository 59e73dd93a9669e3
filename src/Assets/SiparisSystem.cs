/*
 * Shows the current order's coffee and hamburger counts on two labels. NPCController calls it
 * after rolling an order, and MusteriItem calls it after each accepted delivery.
 */
using TMPro;
using UnityEngine;

public class SiparisSystem : MonoBehaviour
{
    public NPCController npcControllerScripts;

    public TextMeshProUGUI textMeshKahve;
    public TextMeshProUGUI textMeshHamburger;
    void Start()
    {

    }

    void Update()
    {

    }

    public void SiparisListesi()
    {
        textMeshKahve.text = npcControllerScripts.NpcKahvesi + " Kahve";
        textMeshHamburger.text = npcControllerScripts.NpcHamburgeri + " Hamburger";

        //Bu kısım ismi uzun kalmasını önlemek için
        if (npcControllerScripts.NpcKahvesi == 0)
        {
            textMeshKahve.text = " "; 
            return;
        }
        if (npcControllerScripts.NpcHamburgeri == 0)
        {
            textMeshHamburger.text = " ";
        }
    }
}
