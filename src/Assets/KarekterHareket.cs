/*
 * First-person controller. Every frame it turns the body and pitches the camera from the mouse,
 * bobs the camera and loops a walking sound while movement keys are down, and sets the Rigidbody's
 * horizontal velocity. Pressing E casts a 3-unit masked ray and fires the fridge or microwave
 * animator trigger depending on the hit's tag. CamBody is also read by BardakSpawnla and
 * NPCController.
 */
using Unity.Mathematics;
using UnityEngine;

public class KarekterHareket : MonoBehaviour
{
    [Header("Kamera Ayarları")]
    public float sens = 180f;

    public float speed = 5f;

    [Header("Yürüme Efekti (Head Bobbing)")]
    public float bobSpeed = 10f;
    public float bobAmount = 0.03f;
    [Header("Referanslar")]
    public AudioClip walkSound;

    private AudioSource audioSource;

    public Transform CamBody;
    private Rigidbody rb;

    public Animator animatorBuzdolabi;
    public Animator animatorMicroDalga;

    [Header("Raycast")]
    RaycastHit hit;
    public LayerMask LayerMask;

    public float Yrot;

    public float bobTimer;
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        Cursor.lockState = CursorLockMode.Locked;

        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        float moveY = Input.GetAxisRaw("Vertical");
        float moveX = Input.GetAxisRaw("Horizontal");

        // This value is used only as a moving or not-moving test for bobbing and sound. A diagonal
        // input gives about 1.41, which is still nonzero.
        float moveSpeed = new Vector2(moveY, moveX).magnitude;

        CharacterCamera();

        Bobbing(moveSpeed);

        CharacterMovement(moveY, moveX);

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (Physics.Raycast(CamBody.transform.position, CamBody.transform.forward, out hit, 3, LayerMask))
            {
                if (hit.collider.CompareTag("Door"))
                {
                    animatorBuzdolabi.SetTrigger("Door");
                }

                if (hit.collider.CompareTag("MicroDalga"))
                {
                    animatorMicroDalga.SetTrigger("Micro");
                }
            }
        }
    }
    void CharacterCamera()
    {
        float mouseX = Input.GetAxisRaw("Mouse X") * sens * Time.deltaTime;
        float mouseY = Input.GetAxisRaw("Mouse Y") * sens * Time.deltaTime;

        // Mouse Y is subtracted because moving the mouse up gives a positive value, and looking up
        // needs a negative pitch. The clamp keeps the view within 80 degrees up or down. With sens
        // 180 and a 1/60 s frame, a raw delta of 1 turns 3 degrees.
        Yrot -= mouseY;
        Yrot = math.clamp(Yrot, -80, 80);

        CamBody.localRotation = Quaternion.Euler(Yrot, 0, 0);

        transform.Rotate(Vector3.up * mouseX);
    }

    void CharacterMovement(float moveY, float moveX)
    {
        Vector3 vector = transform.forward * moveY + transform.right * moveX;

        // Normalizing makes diagonal speed equal to straight speed, 5 units/s by default. The zero
        // vector normalizes to zero, so releasing the keys stops horizontal motion.
        vector = vector.normalized * speed;

        // The current vertical velocity is kept so gravity and falling are not overwritten.
        rb.linearVelocity = new Vector3(vector.x, rb.linearVelocity.y, vector.z);
    }

    void Bobbing(float move)
    {
        if (move != 0)
        {
            bobTimer += bobSpeed * Time.deltaTime;

            // With bobSpeed 10 the timer grows 10 radians per second, so the camera's local height
            // swings between 0.97 and 1.03 about 1.6 times a second. When movement stops, the
            // height is left at its last value.
            float bobOffset = Mathf.Sin(bobTimer) * bobAmount;

            CamBody.localPosition = new Vector3(CamBody.localPosition.x, 1 + bobOffset, CamBody.localPosition.z);
        }

        if (move != 0)
        {
            PlaySound(walkSound);
        }
        else if (move == 0)
        {
            StopSound();
        }
    }

    void PlaySound(AudioClip clip)
    {
        // The clip starts only when nothing is playing, so calling this every frame does not
        // restart the loop.
        if (!audioSource.isPlaying)
        {
            audioSource.clip = clip;
            audioSource.loop = true;
            audioSource.Play();
        }
    }
    void StopSound()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }
}
