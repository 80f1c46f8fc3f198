/*
 * NavMeshAgent traffic car that wanders a graph of WP nodes. Start picks a random WP if none is
 * set and gives civilian cars their arrival distance and acceleration. Update calls next_wp every
 * 0.2 seconds. For civilian cars, next_wp moves on to a random next node once the car is near its
 * current destination, and sets speed from inBrakeZone. Trigger contacts reduce health.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
    public Transform current_wp;
	public bool inBrakeZone;
	private Transform tr;
	public BotType botType;
	public NavMeshAgent agent;
	public int i;
	public float speedRotation;
	public WP[] wp;
	public GameObject car;
	public Vector3 target;
	public Vector3 target2;
	public int health;
	private float distance;
	private Vector3 direction;
	private GameObject NPC;
	public bool cop;
	public AudioSource migalka_sound;
	public GameObject migalka_red;
	public GameObject migalka_blue;
	int migalka_t;
	bool oneshot;
	public GameObject prefab;
	public bool spawncop;
    public float tt;
    private float RemainingDistanceLimit;
    private float ChaseTimer;
    /// <summary>
    /// Arrival distances; only index 0 is used, for civilian cars.
    /// </summary>
    private float[] RemainingDistanceLimits = { 4.0f, 8.0f, 6.0f };
    public float meleeRange = 3;
    public float rotationSpeed = 10;
    public float speedMove = 0.1f;
    float lifeDistance = 40;
    public enum BotType
    {
        Civil,
        Criminal,
        Police
    }


    void Start()
    {
      
        wp = FindObjectsOfType(typeof(WP)) as WP[];

        if (current_wp == null)
        {
            current_wp = wp[Random.Range(0, wp.Length)].transform;
        }

        agent = GetComponent<NavMeshAgent>();
        // Toggles the agent off and on before configuring it.
        agent.enabled = false;
        agent.enabled = true;
        agent.updateRotation = true;
        tr = transform;

		// Cars whose agent has area mask 0 are destroyed.
		if (agent.areaMask == 0)
        {
            Destroy(gameObject);
        }
        if (botType == BotType.Civil)
        {
            RemainingDistanceLimit = RemainingDistanceLimits[0];
            agent.acceleration = 40;
        }

    }
     
    void OnTriggerEnter(Collider other)
    {
       if(other.name == "collider")
        {
            // Triggers named "collider" cost 3 health. Car-tagged triggers cost 60 and subtract
            // the other car's rigidbody velocity from this agent's velocity.
            health -= 3;
        }
        if( other.tag == "car"){
            
            health -= 60;
            agent.velocity = agent.velocity - other.transform.GetComponent<Rigidbody>().velocity;


        }
        if (other.name == "FPSController"){
        
}




    }

	void CloserWP()
	{

		
		
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("WP");
		// Starts at 9990, so a WP object farther away than that is never chosen.
		float dist = 9990f;
		for (int i = 0; i < gos.Length; i++)
		{
			if (Vector3.Distance(gos[i].transform.position, gameObject.transform.position) < dist)
			{
				dist = Vector3.Distance(gos[i].transform.position, gameObject.transform.position);
				current_wp = gos[i].transform;
			}
			
		}
		
		
		agent.SetDestination(current_wp.position);
	}

	private bool IsInMeleeRangeOf(Transform target)
	{
		float dist = Vector3.Distance(transform.position, target.position);
		return dist < meleeRange;
	}

	private void MoveTowards(Transform target)
	{
		agent.SetDestination(target.position);
	}

	private void RotateTowards(Transform target)
	{
		
			var dir = (target.position - transform.position).normalized;
			var qTarget = Quaternion.LookRotation(dir);
			// Each call covers a fraction Time.deltaTime * rotationSpeed of the remaining angle;
			// the car faces the target once that product reaches 1.
			transform.rotation = Quaternion.Slerp(transform.rotation, qTarget, Time.deltaTime * rotationSpeed);
			
	}

    void FixedUpdate()
    {
        migalka_t++;
    

    

    }

    void next_wp()
    {
        if (botType == BotType.Civil)
        {
            // Example: with a limit of 4 and 3.5 units left, a random entry of next_wps is picked.
            // A node with no next entries keeps the car at its current destination.
            if (agent.remainingDistance < RemainingDistanceLimit && current_wp.GetComponent<WP>().next_wps.Count > 0)
            {
                int next = Random.Range(0, current_wp.GetComponent<WP>().next_wps.Count);
                current_wp = current_wp.GetComponent<WP>().next_wps[next].transform;
                agent.SetDestination(current_wp.position);
            }
            if (inBrakeZone)
            {
                // breakzone triggers set inBrakeZone, which halves the speed from 8 to 4.
                agent.speed = 4;
            }
            else
            {
                agent.speed = 8;
            }
        }
    }
    void Update()
    {

        ChaseTimer += Time.deltaTime;
        distance = direction.magnitude;

        // Checks run at most once every 0.2 seconds of scaled time, not every frame.
        if (ChaseTimer > .2f)
        {
            next_wp();
            ChaseTimer = 0;
        }
    }
}
