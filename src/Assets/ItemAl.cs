/*
 * Lets the player pick up one tagged item at a time and throw it. While the left button is held, a
 * masked ray up to 4 units from the camera looks for an Item-tagged collider. A hit attaches that
 * object to the hold point and sets isHoldingItem, which ItemBirak also reads and clears when it
 * places the item in a device. Holding Q hands the item back to physics.
 */
using UnityEngine;

public class ItemAl : MonoBehaviour
{
    [Header("Referanslar")]
    public Transform iteminolduguyer;

    public GameObject tutulanItem;

    public Transform CamBody;

    public bool isHoldingItem;

    [Header("Raycast")]
    public LayerMask mask;
    public RaycastHit hit;

    void Start()
    {
        // The camera is looked up by the scene object name Camera, so that object must exist.
        CamBody = GameObject.Find("Camera").GetComponent<Transform>();
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            RayCastManager();
        }

        if (Input.GetKey(KeyCode.Q))
        {
            ItemFirlat();
        }
    }

    private void RayCastManager()
    {
        if (Physics.Raycast(CamBody.transform.position, CamBody.transform.forward, out hit, 4, mask))
        {
            if (hit.collider.CompareTag("Item") && !isHoldingItem)
            {
                ItemiAl(hit.collider.gameObject);
            }
        }
    }

    private void ItemiAl(GameObject item)
    {
        tutulanItem = item;

        // Disabling the collider here and making the body kinematic below keep the held object
        // from being pushed by physics or blocking rays while it rides on the hold point. The
        // object needs both a Collider and a Rigidbody.
        tutulanItem.GetComponent<Collider>().enabled = false;

        tutulanItem.transform.SetParent(iteminolduguyer);

        tutulanItem.transform.localPosition = Vector3.zero;
        tutulanItem.transform.localRotation = Quaternion.identity;

        tutulanItem.GetComponent<Rigidbody>().isKinematic = true;

        isHoldingItem = true;
    }

    private void ItemFirlat()
    {
        // This guard makes holding Q act only once per held item, because both fields are cleared
        // at the end.
        if (isHoldingItem && tutulanItem != null)
        {
            tutulanItem.transform.SetParent(null);

            tutulanItem.GetComponent<Collider>().enabled = true;

            Rigidbody rb = tutulanItem.GetComponent<Rigidbody>();

            rb.isKinematic = false;

            rb.AddForce(CamBody.transform.forward * 5);

            isHoldingItem = false;
            tutulanItem = null;
        }
    }
}
