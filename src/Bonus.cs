/*
 * On contact with the player, lowers the shared score by one and the player's drag by 0.8, runs
 * the base weight update, then deactivates the item so it triggers once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus : Items
{
    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        GameObject collisionGameObject = collider.gameObject;

        if (collisionGameObject.tag == "Player")
        {            
            Rigidbody2D rbdCollision = collisionGameObject.GetComponent<Rigidbody2D>();
            master_controller.score--;
            rbdCollision.drag -= 0.8f;

            ItemEnter2D(collider);
            this.gameObject.SetActive(false);            
        }
    }
}
