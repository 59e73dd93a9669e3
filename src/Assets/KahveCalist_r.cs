/*
 * Plays a one-shot sound each time ItemBirak reports a cup placed in the coffee machine,
 * subscribing to its singleton in Start.
 */
using UnityEngine;

public class KahveCalıstır : MonoBehaviour
{
    public ItemBirak ItemBırakScripts;

    public AudioClip audioClip;

    public AudioSource audioSource;
    void Start()
    {
        ItemBirak.Instance.OnKeyPressedKahve += EventManager_OnKeyPressed;
    }

    void EventManager_OnKeyPressed(object sender, System.EventArgs e)
    {
        audioSource.PlayOneShot(audioClip);
    }
}
