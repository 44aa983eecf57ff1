/*
 * Base for pickups: a subclass changes the score first, then calls ItemEnter2D, which plays the
 * pickup sound at the item and maps the new score to a weight message, a player animator
 * controller and, at the extremes, a game over. The controller and sound are static, so every item
 * shares them and Start on any item overwrites them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Items : MonoBehaviour
{
    /// <summary>
    /// Static, so every subclass's trigger handler reads the same MasterController; each item's
    /// Start looks it up again by tag.
    /// </summary>
    public static MasterController master_controller;
    public static AudioSource item_sound;
    // Start is called before the first frame update
    void Start()
    {
        master_controller = GameObject.FindWithTag("MasterController").GetComponent<MasterController>();

        // item_sound ends up as the AudioSource of whichever item started last, so the pickup
        // sound takes its clip from that object.
        item_sound = GetComponent<AudioSource>();
        item_sound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so while Time.timeScale is 0 this wait does not end.
    /// </summary>
    public IEnumerator Delay(float seconds) { yield return new WaitForSeconds(seconds); }
    public void ItemEnter2D(Collider2D collider)
    {
        GameObject collisionGameObject = collider.gameObject;

        if (collisionGameObject.tag == "Player")
        {
            Animator anim = collisionGameObject.GetComponent<Animator>();

            // Played from an object of its own, as the item that holds item_sound may be deactivated.
            AudioSource.PlayClipAtPoint(item_sound.clip, this.gameObject.transform.position);

            // Score bands, checked in order: at most -4 is thin game over, -3 and -2 warn of
            // thinness, -1 and 0 look good, 1 looks good with a plus sign, 2 and 3 warn of
            // fatness, at least 4 is fat game over. Example: a Malus taking the score from 3 to 4
            // lands in the last branch.
            if (master_controller.score <= -4)
            {
                master_controller.score_text.text = "Weight : " + master_controller.score + " kg. Too thin !";
                anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/ThinPlayer");
                master_controller.GameOver();
            }
            else if (master_controller.score < -1 && master_controller.score > -4)
            {
                master_controller.score_text.text = "Weight : " + master_controller.score + " kg. Be carrefull not being too thin (-4kg)";
                anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/ThinPlayer");
            }

            else if(master_controller.score >= -1 && master_controller.score <= 0)
            {
                master_controller.score_text.text = "Weight : " + master_controller.score + " kg. You look good !";
                anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/Player");
            }
            else if(master_controller.score == 1)
            {
                // Positive scores get an explicit " + " prefix, while negative ones carry their
                // own minus sign.
                master_controller.score_text.text = "Weight : + " + master_controller.score + " kg. You look good !";
                anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/Player");
            }
            else if (master_controller.score > 1 && master_controller.score < 4)
            {
                master_controller.score_text.text = "Weight : + " + master_controller.score + " kg. Be carrefull not being too fat (+4kg)";
                anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/FatPlayer");
            }
            else if(master_controller.score >= 4)
            {
                master_controller.score_text.text = "Weight : + " + master_controller.score + " kg Too fat !";
                anim.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/FatPlayer");
                master_controller.GameOver();
            }
            
        }
        
        
        
    }
}
