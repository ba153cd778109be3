/*
 * Sends a NavMesh agent back and forth between a fixed point and its starting position on the V
 * key, and halts it on the B key or when it touches an object tagged Tower.
 */
using UnityEngine;

public class TestJalan : MonoBehaviour {
    public Vector3 location;
    private Vector3 def;
    public bool toDestination;
    private NavMeshAgent agent;
    public GameObject tujuan;
    
	// Use this for initialization
	void Start () {

        agent = GetComponent<NavMeshAgent>();
        def = transform.position;
        toDestination = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.V))
        {
            if (toDestination == true)
            {
                // Toggle: the first V sends it to (2, 0, -0.025), the next back to the position
                // recorded in Start, and so on.
                agent.destination = new Vector3(2f, 0, -0.025f);
                toDestination = false;
                
            }
            else
            {
                agent.destination = def;
                toDestination = true;
            }
		}
        if (Input.GetKeyDown(KeyCode.B))
        {
            // Speed is set to 0 and nothing here restores it, so after B or a Tower contact the
            // agent stays put.
            agent.speed = 0f;
        }
	}
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Tower")
        {
            agent.speed = 0f;
            Debug.Log("stop");
            Debug.Log("test develope");
        }
    }
}
