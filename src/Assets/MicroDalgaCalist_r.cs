/*
 * Plays a one-shot sound each time ItemBirak reports an item placed in the microwave, subscribing
 * to its singleton in Start.
 */
using UnityEngine;

public class MicroDalgaCalıstır : MonoBehaviour
{
    public ItemBirak ItemBırakScripts;

    public AudioClip audioClip;

    public AudioSource audioSource;
    void Start()
    {
        ItemBirak.Instance.OnKeyPressedHamburger += EventManager_OnKeyPressed;
    }

    void EventManager_OnKeyPressed(object sender, System.EventArgs e)
    {
        audioSource.PlayOneShot(audioClip);
    }
}
