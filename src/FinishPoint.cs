using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger at the end of a level that opens the win menu when the player touches it.
/// </summary>
public class FinishPoint : MonoBehaviour
{
    private MasterController master_controller;

    // Start is called before the first frame update
    void Start()
    {
        // Start throws if no object in the scene carries the MasterController tag.
        master_controller = GameObject.FindWithTag("MasterController").GetComponent<MasterController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        GameObject collisionGameObject = collider.gameObject;
        
        if (collisionGameObject.tag == "Player")
        {
            // YouWin freezes time, so later triggers have no further effect on movement.
            master_controller.YouWin();
        }
    }
}
