using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Drives the player from the input delegate and switches the walk animation and sound.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private MasterController master_controller;
    private Rigidbody2D rbody;
    private Animator anim;
    private AudioSource playerWalking_sound;

    /// <summary>
    /// Drag is the value that pickups add to or subtract from, so it sets the speed range.
    /// </summary>
    private float player_initial_drag = 1.2f;
    private float player_initial_mass = 0.01f;
    // Start is called before the first frame update
    void Start()
    {
        master_controller = GameObject.FindGameObjectWithTag("MasterController").GetComponent<MasterController>();
        rbody = GetComponent<Rigidbody2D>();

        rbody.mass = player_initial_mass;
        rbody.drag = player_initial_drag;

        anim = GetComponent<Animator>();        
        anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/Player");

        playerWalking_sound = GetComponent<AudioSource>();
        playerWalking_sound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 input_vector = master_controller.playerMovement();

        if (input_vector != Vector2.zero)
        {
            // Player moving !
            anim.SetBool("is_walking", true);
            anim.SetFloat("input_x", input_vector.x);
            anim.SetFloat("input_y", input_vector.y);
            // Play restarts the clip, so it is started only when it is not already playing.
            if (!playerWalking_sound.isPlaying)
                playerWalking_sound.Play();
        }
        else 
        {
            // Player is not moving
            anim.SetBool("is_walking", false);
            playerWalking_sound.Stop();
        }
        // Scaling by deltaTime keeps the force frame-rate independent. The raw tilt is small and
        // the mass is 0.01, so it still moves the player.
        rbody.AddForce((input_vector) * Time.deltaTime);
    }
}
