using UnityEngine;
using System.Collections;

public class MoveUp : MonoBehaviour {

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
        if (Input.GetKeyDown(KeyCode.K))
        {
            // A new press restarts the rise, so only one coroutine moves the object.
            StopCoroutine("UP");
            StartCoroutine("UP");
        }
	}

    private IEnumerator UP()
    {
        // Repeats each frame until local z reaches 2 while x and y keep their current local values.
        while (transform.localPosition != new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 2f))
        {
            // MoveTowards with Time.deltaTime as the step moves z by at most one unit per second,
            // so the rise does not depend on frame rate.
            transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 2f), Time.deltaTime);
            yield return null;
        }
        Debug.Log("Monster berhasil naik perlahan");
    }
}
