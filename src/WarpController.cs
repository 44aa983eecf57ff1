/*
 * On Awake, moves the Player-tagged object to this object's position.
 */
using UnityEngine;

public class WarpController : MonoBehaviour
{
    public Transform target;
    public GameObject player;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        target = GetComponent<Transform>();
        player.transform.position = target.position;
    }
}
