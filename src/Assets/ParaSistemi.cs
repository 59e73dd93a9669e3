/*
 * Holds the money total and redraws its label only when the total changes.
 */
using TMPro;
using UnityEngine;

public class ParaSistemi : MonoBehaviour
{
    public TextMeshProUGUI TextMeshPro;
    public float para;
    public float paraEski;

    void Start()
    {

    }

    void Update()
    {
        // paraEski remembers the last value shown. Both start at 0, so the label keeps its initial
        // text until the first payment; for example, a coffee and a hamburger bring para to 3.5.
        if (paraEski != para)
        {
            ParaEkle();
        }
    }

    void ParaEkle()
    {
        paraEski = para;

        TextMeshPro.text = para.ToString();
    }
}
