/*
 * Handles pickups from the player's side: sets the starting mass and drag, then on each trigger
 * changes the score by one and drag by 0.6 for Bonus or Malus tagged objects, destroys them, and
 * refreshes the weight message and animator. Its bands use plus or minus 5 as the game-over limit.
 * A FinishPoint tagged trigger loads the main menu scene directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerItems : MonoBehaviour
{
    private MasterController master_controller;
    private Rigidbody2D rbody;
    public Animator anim;

    /// <summary>
    /// Set in Start; each pickup moves drag away from 1.2 in steps of 0.6.
    /// </summary>
    private float player_initial_drag;
    private float player_initial_mass;
    // Start is called before the first frame update
    void Start()
    {
        master_controller = GameObject.FindGameObjectWithTag("MasterController").GetComponent<MasterController>();
        rbody = GetComponent<Rigidbody2D>();
        player_initial_mass = 0.01f;
        player_initial_drag = 1.2f;

        rbody.mass = player_initial_mass;
        rbody.drag = player_initial_drag;
        

        anim = GetComponent<Animator>();
        anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/Player");
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Bonus"))
        {
            
            master_controller.score--;
            rbody.drag -= 0.6f;
            

            Destroy(col.gameObject);
        }
        else if (col.CompareTag("Malus"))
        {
            master_controller.score++;
            rbody.drag += 0.6f;
            Destroy(col.gameObject);
        }
        
        // The weight update runs for every trigger, tagged or not, so any trigger reprints the
        // current band. Example: a Malus taking the score from 4 to 5 lands in the last branch and
        // calls GameOver.
        if (master_controller.score <= -5)
        {
            master_controller.score_text.text = "Weight : " + master_controller.score + " kg. Too thin ! ==> GAME OVER";
            anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/ThinPlayer");
            master_controller.GameOver();
        }
        else if (master_controller.score > -5 && master_controller.score < 0)
        {
            master_controller.score_text.text = "Weight : " + master_controller.score + " kg. Be carrefull not being too thin (-5kg)";
            anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/ThinPlayer");
        }
        else if (master_controller.score == 0)
        {
            // Zero is the only score shown with "+/-".
            master_controller.score_text.text = "Weight : +/- " + master_controller.score + " kg. You look good !";
            anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/Player");
        }
        else if (master_controller.score > 0 && master_controller.score < 5)
        {
            master_controller.score_text.text = "Weight : + " + master_controller.score + " kg. Be carrefull not being too fat (+5kg)";
            anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/FatPlayer");
        }
        else if (master_controller.score >= 5)
        {
            master_controller.score_text.text = "Weight : + " + master_controller.score + " kg Too fat ! ==> GAME OVER";
            anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/FatPlayer");
            master_controller.GameOver();
        }

        // Checked after the weight update, so a finish trigger first redraws the weight text, then
        // overwrites it just before the scene changes.
        if (col.CompareTag("FinishPoint"))
        {
            master_controller.score_text.text = "You WIN !";
            SceneManager.LoadScene("Main Menu");
        }
        
        
    }

}
