/*
 * Turns an enemy to face the player every frame and lets other code send its navigation agent
 * toward the player's current position.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

    public NavMeshAgent My_NMA;
    public GameObject Player;
    Vector3 PlayerPosition;
    Vector3 PlayerDirection;
    float PlayerDistance;
    float PlayerAngle;

    bool isReached;

    public float AttackDistance = 18.0F;
    public float SeeAngle = 45F;
    public float AttackAngle = 15F;
    public float RotationSpeed = 10;



    // Use this for initialization
    void Awake()
    {
       
        My_NMA = GetComponent<NavMeshAgent>();
        // Stopping 15 units short leaves the agent inside the default 18-unit AttackDistance.
        My_NMA.stoppingDistance = 15f;
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    public void SetPath()
    {
        // The destination is a snapshot of the player's position, so the agent follows a moving
        // player only as often as this is called again.
        My_NMA.SetDestination(Player.transform.position);       
    }


    // Update is called once per frame
    void Update()
    {
        if (isReached)
        {
            return;
        }
        PlayerPosition = Player.transform.position;
        PlayerDirection = PlayerPosition - transform.position;
        PlayerDistance = Vector3.Distance(PlayerPosition, transform.position);
        PlayerAngle = Vector3.Angle(PlayerDirection, transform.forward);

        // The lerp factor is RotationSpeed times frame time, so at 10 and 60 fps each frame closes
        // about a sixth of the remaining turn.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(PlayerPosition - transform.position), RotationSpeed * Time.deltaTime);
    }
}
