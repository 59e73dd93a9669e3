/*
 * Plays an arrival or departure sound when NPCController raises its arrive and leave events. In
 * Start it takes the AudioSource from the scene object named NpcSesSistemi, replacing any assigned
 * one. It then subscribes to the singleton that NPCController sets in Awake.
 */
using UnityEngine;

public class NpcSesSistemi : MonoBehaviour
{
    public NPCController NpcController;

    public AudioClip audioClipSesGeldi;

    public AudioSource audioSourceNpcSes;

    public AudioClip audioClipSesGitti;

    void Start()
    {
        audioSourceNpcSes = GameObject.Find("NpcSesSistemi").GetComponent<AudioSource>();

        NPCController.Instance.OnKeyPressedGeldi += EventManager_OnKeyPressedNpcGeldi;
        NPCController.Instance.OnKeyPressedGitti += EventManager_OnKeyPressedNpcGitti;
    }

    void EventManager_OnKeyPressedNpcGeldi(object sender, System.EventArgs e)
    {
        audioSourceNpcSes.PlayOneShot(audioClipSesGeldi);
    }

    void EventManager_OnKeyPressedNpcGitti(object sender, System.EventArgs e)
    {
        audioSourceNpcSes.PlayOneShot(audioClipSesGitti);
    }
}
