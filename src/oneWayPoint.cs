using UnityEngine;

[System.Serializable]
public class oneWayPoint : MonoBehaviour
{
    public Transform[] Waypoint;
    public float speed = 4.0f;							//The speed of the object
    private int currentWaypoint = 0;					//The current waypoint currently moving towards
    public bool loop = true;							//Loop continuously through each of the waypoints
    public float distance = 5.0f;
    private Transform other;
    //Awake is called when the script instance is being loaded
    void Awake()
    {
        // Waypoint needs at least one slot. Slot 0 becomes this object's own transform, so its
        // position always matches ours and the index moves past it within one step.
        Waypoint[0] = transform;
    }
    //Start is called just before the first Update frame
    void Start()
    {
        // Needs an object tagged Player in the scene at start, otherwise this lookup fails.
        other = GameObject.FindWithTag("Player").transform;
    }
    //FixedUpdate is used mainly for physics operations happening
    void FixedUpdate()
    {
        // Truncated to whole units: 5.9 becomes 5, so with distance 5 the character stops from
        // under 6 units away.
        int dist = (int)Vector3.Distance(other.position, this.transform.position);
        Vector3 target = transform.position;  // keeps the facing when no waypoint is ahead
        Vector3 velocity = Vector3.zero;
        //First we need to check if our current waypoint position is less than the number of available waypoints
        if (currentWaypoint < Waypoint.Length)
        {
            //Grab the target position from the next available waypoint and calculate the distance to it
            target = Waypoint[currentWaypoint].position;
            Vector3 moveDirection = target - transform.position;
            // Keeps the current velocity for the tick in which a waypoint is reached.
            velocity = rigidbody.velocity;
            //If we have reached the waypoint then we increment the currentWaypoint counter by one until we have reached the final waypoint
            if (moveDirection.magnitude < 1)
            {
                currentWaypoint++;
            }
            //If the distance from the waypoint is greater than 1 then we can move the object
            else
            {
                velocity = moveDirection.normalized * speed;
            }
        }
        //If we have reached the end of the available waypoints or all waypoints have been reached then we need to loop again or stop
        else
        {
            if (loop)
            {
                currentWaypoint = 0;
            }
            else
            {
                velocity = Vector3.zero;
            }
        }
        rigidbody.velocity = velocity;
        if (dist > distance)
        {
            rigidbody.velocity = velocity;
            transform.LookAt(target);
            // Idle once the route has ended without a loop
            animation.CrossFade(currentWaypoint < Waypoint.Length || loop ? "WalkForward_OnFire" : "Idle");
        }
        // Runs after the route step, so it overrides that velocity and halts the character near
        // the player.
        if (dist <= distance)
        {
            transform.LookAt(other);
            rigidbody.velocity = Vector3.zero;
            animation.CrossFade("Idle");
        }
    }
}
